/*
 * Tests how CombinedRate joins InventoryRate values that touch end to end into one priced run, and
 * checks its totals, equality, ordering, summary text and its Null value. The two shared rates
 * cover 1–2 March and 3 March, so they can be combined.
 */
namespace CalculateLowestRate.Tests
{
    using System;
    using Xunit;
    using zenraLix;

    public class CombinedRateTests
    {
        /// <summary>
        /// valEarly costs 100 then 80, a total of 180 over two days; valLate costs 91 for one day,
        /// so together they give 271 over three days.
        /// </summary>
        private static readonly InventoryRate valEarly = new InventoryRate(new DateTime(2026, 3, 1), new DateTime(2026, 3, 2), 100.0, 80.0);
        private static readonly InventoryRate valLate = new InventoryRate(new DateTime(2026, 3, 3), new DateTime(2026, 3, 3), 91.0);

        [Fact]
        public void CombinesContiguousRatesInDateOrder()
        {
            // valLate is on the left, yet the assertions below expect valEarly first, so + keeps
            // the rates in date order whichever side each one is on.
            CombinedRate valCombined = new CombinedRate(valLate) + valEarly;

            Assert.Equal(271, valCombined.TotalRate);
            // 271 / 3 = 90.333…, and the test expects 90.33, so DailyRate is rounded to two
            // places.
            Assert.Equal(90.33, valCombined.DailyRate);
            Assert.True(valCombined.RatePeriod == new DatePeriod("2026-03-01", "2026-03-03"));
            Assert.True(valCombined.InventoryRates[0].RatePeriod == valEarly.RatePeriod);
            Assert.True(valCombined == new CombinedRate(valEarly, valLate));
            // valEarly's daily rate of 90 is below valLate's 91, so this holds only because the
            // totals are compared: 180 is greater than 91.
            Assert.True(new CombinedRate(valEarly) > new CombinedRate(valLate));
        }

        [Fact]
        public void RejectsRatesThatAreNotContiguous()
        {
            InventoryRate valAfter = new InventoryRate("2026-03-04", "2026-03-04", 90.0);

            // valAfter starts on 4 March, which leaves 3 March uncovered. The constructor reports
            // this as ArgumentException, while + reports it as InvalidOperationException.
            Assert.Throws<ArgumentException>(() => new CombinedRate(valEarly, valAfter));
            Assert.Throws<InvalidOperationException>(() => new CombinedRate(valEarly) + valAfter);
        }

        [Fact]
        public void PrintsItsSummary()
        {
            string strSummary = new CombinedRate(valEarly, valLate).ToString();

            // The first daily rate of $90 is valEarly's 180 spread over two days. Each of its day
            // runs is then listed on its own indented line.
            Assert.StartsWith("Daily Rate: 90.33\nTotal Rate: 271\n\nDaily Rate: $90, From: " + new DateTime(2026, 3, 1).ToShortDateString(), strSummary);
            Assert.Contains("\n   - Daily Rate: $80, Total Amount: $80, From: " + new DateTime(2026, 3, 2).ToShortDateString(), strSummary);
            Assert.EndsWith("Daily Rate: $91, From: " + new DateTime(2026, 3, 3).ToShortDateString() + " - To: " + new DateTime(2026, 3, 3).ToShortDateString() + "\n", strSummary);
        }

        [Fact]
        public void NullIsNull()
        {
            // Null has a NaN daily and total rate. It compares false, and adding it on either side
            // yields the other operand unchanged. Casting it to double throws
            // NullReferenceException.
            Assert.True(CombinedRate.Null.IsNull);
            Assert.False(CombinedRate.Null < new CombinedRate(valLate));
            Assert.Equal(91, (CombinedRate.Null + new CombinedRate(valLate)).TotalRate);
            Assert.Equal(91, (new CombinedRate(valLate) + CombinedRate.Null).TotalRate);
            Assert.Equal("Daily Rate: " + double.NaN + "\nTotal Rate: " + double.NaN + "\n\n", CombinedRate.Null.ToString());
            Assert.Throws<NullReferenceException>(() => (double) CombinedRate.Null);
        }
    }
}
