/*
 * Tests RateCalculator: adding rates through each IncludeRate overload, keeping only the cheapest
 * rate for the same days within the period, and returning the lowest combinations from
 * LowestRates.
 */
namespace CalculateLowestRate.Tests
{
    using System;
    using Xunit;
    using zenraLix;

    public class RateCalculatorTests
    {
        [Fact]
        public void CheaperSplitBeatsSingleRate()
        {
            RateCalculator objCalculator = new RateCalculator("2026-03-01", "2026-03-04");

            // Covering the period with one rate costs 400, while the split 80 + 90 plus 85 + 95
            // costs 350. Only that two-rate combination is returned.
            Assert.True(objCalculator.IncludeRate(new DatePeriod("2026-03-01", "2026-03-04"), 100.0));
            Assert.True(objCalculator.IncludeRate(new DateTime(2026, 3, 1), new DateTime(2026, 3, 2), 80.0, 90.0));
            Assert.True(objCalculator.IncludeRate("2026-03-03", "2026-03-04", new RateElement(85, 1, 1), new RateElement(95, 2, 1)));

            CombinedRate[] arrLowest = objCalculator.LowestRates();

            Assert.Single(arrLowest);
            Assert.Equal(350, arrLowest[0].TotalRate);
            Assert.Equal(2, arrLowest[0].InventoryRates.Length);
        }

        [Fact]
        public void DayNoRateCoversGivesNoCombination()
        {
            RateCalculator objCalculator = new RateCalculator(new DatePeriod("2026-03-01", "2026-03-04"));

            // Nothing covers 3 March, so LowestRates returns an empty array and not an error.
            Assert.True(objCalculator.IncludeRate(new InventoryRate[] { new InventoryRate("2026-03-01", "2026-03-02", 80.0), new InventoryRate("2026-03-04", "2026-03-04", 90.0) }));
            Assert.Empty(objCalculator.LowestRates());
        }

        [Fact]
        public void KeepsTheCheapestRateOfEachLengthWithinThePeriod()
        {
            RateCalculator objCalculator = new RateCalculator(new DateTime(2026, 3, 1), new DateTime(2026, 3, 2));

            // The 110 rate is rejected because 100 is already kept for these days, and 90 then
            // replaces it, which gives the later 90 × 2 = 180. A rate that ends after the period
            // returns false, but one that starts before it throws.
            Assert.True(objCalculator.IncludeRate("2026-03-01", "2026-03-02", 100.0));
            Assert.False(objCalculator.IncludeRate("2026-03-01", "2026-03-02", 110.0));
            Assert.True(objCalculator.IncludeRate("2026-03-01", "2026-03-02", 90.0));
            Assert.False(objCalculator.IncludeRate("2026-03-02", "2026-03-03", 10.0));
            Assert.Throws<ArgumentException>(() => objCalculator.IncludeRate("2026-02-28", "2026-03-02", 10.0));
            Assert.Throws<ArgumentException>(() => new RateCalculator(DatePeriod.Null));
            Assert.Equal(180, objCalculator.LowestRates()[0].TotalRate);
        }
    }
}
