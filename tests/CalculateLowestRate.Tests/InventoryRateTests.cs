/*
 * Tests how InventoryRate turns daily amounts or explicit RateElements into runs of days,
 * validates that they cover the period, and compares and joins by daily amount.
 */
namespace CalculateLowestRate.Tests
{
    using System;
    using Xunit;
    using zenraLix;

    public class InventoryRateTests
    {
        [Fact]
        public void MakesOneElementPerRunOfEqualAmounts()
        {
            DatePeriod valPeriod = new DatePeriod("2026-03-01", "2026-03-04");

            // The four daily amounts 100, 100, 90, 100 collapse into three elements: days 1–2 at
            // 100, day 3 at 90 and day 4 at 100. RateElement takes its arguments as amount,
            // starting day and days. The total is 390.
            foreach (InventoryRate valRate in new InventoryRate[] { new InventoryRate(valPeriod, 100.0, 100.0, 90.0, 100.0), new InventoryRate(valPeriod, 7, 100.0, 100.0, 90.0, 100.0) })
            {
                Assert.Equal(3, valRate.RateElements.Length);
                Assert.True(valRate[1] == new RateElement(90, 3, 1));
                Assert.True(valRate[2] == new RateElement(100, 4, 1));
                Assert.Equal(390, valRate.TotalAmount);
                Assert.Throws<ArgumentOutOfRangeException>(() => valRate[3]);
            }
            // A single amount applies to every day, giving one element that covers all four days.
            Assert.True(new InventoryRate(valPeriod, 7, 100.0)[0] == new RateElement(100, 1, 4));
            // Two amounts for a four-day period do not match its day count, so both constructor
            // forms throw.
            Assert.Throws<ArgumentException>(() => new InventoryRate(valPeriod, 100.0, 90.0));
            Assert.Throws<ArgumentException>(() => new InventoryRate(valPeriod, 7, 100.0, 90.0));
        }

        [Fact]
        public void TakesElementsThatCoverItsPeriod()
        {
            InventoryRate valRate = new InventoryRate(new DateTime(2026, 3, 1), new DateTime(2026, 3, 3), 7, new RateElement(100, 1, 2), new RateElement(101, 3, 1));

            // 100 × 2 days + 101 = 301, and 301 / 3 days rounds to an Amount of 100.33.
            Assert.Equal(301, valRate.TotalAmount);
            Assert.Equal(100.33, valRate.Amount);
            // The only element covers days 1–2 of a four-day period, which leaves days 3–4
            // uncovered.
            Assert.Throws<ArgumentException>(() => new InventoryRate("2026-03-01", "2026-03-04", new RateElement[] { new RateElement(100, 1, 2) }));
            Assert.True(InventoryRate.Null.IsNull);
        }

        [Fact]
        public void ComparesByDailyAmountAndJoinsOnTheNextDay()
        {
            InventoryRate valEarly = new InventoryRate("2026-03-01", "2026-03-02", 100.0);
            InventoryRate valLate = new InventoryRate("2026-03-03", "2026-03-03", 90.0);

            // The daily amount of 90 is below 100. Any comparison or equality test with Null is
            // false.
            Assert.True(valLate < valEarly);
            Assert.False(valLate < InventoryRate.Null);
            Assert.False(valLate == InventoryRate.Null);
            Assert.True(valEarly | valLate);
            Assert.False(valEarly | InventoryRate.Null);
            Assert.False(InventoryRate.AreContiguous(valEarly, new InventoryRate("2026-03-04", "2026-03-04", 90.0)));
        }
    }
}
