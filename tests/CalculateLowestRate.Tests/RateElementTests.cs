/*
 * Tests how RateElement converts to and from its "amount,startingDay,days" string, how it is
 * compared by total and joined on the next day, and how it rejects bad input and validates
 * coverage of a period.
 */
namespace CalculateLowestRate.Tests
{
    using System;
    using Xunit;
    using zenraLix;

    public class RateElementTests
    {
        [Fact]
        public void ConvertsToAndFromItsString()
        {
            // The implicit conversion parses amount, starting day and days, so the total is 80 × 3
            // = 240. A non-numeric amount or day count throws ArgumentException.
            RateElement valElement = "80,2,3";

            Assert.True(valElement == new RateElement(80, 2, 3));
            Assert.Equal("80,2,3", (string) valElement);
            Assert.Equal(240, valElement.TotalAmount);
            Assert.Throws<ArgumentException>(() => { RateElement valBad = "x,2,3"; });
            Assert.Throws<ArgumentException>(() => { RateElement valBad = "80,2,x"; });
        }

        [Fact]
        public void ComparesByTotalAndJoinsOnTheNextDay()
        {
            RateElement valFirst = new RateElement(100, 1, 2);
            RateElement valSecond = new RateElement(150, 3, 1);
            DatePeriod valPeriod = new DatePeriod("2026-03-01", "2026-03-03");

            // The totals are compared: 150 is below 100 × 2 = 200, even though its daily amount is
            // higher.
            Assert.True(valSecond < valFirst);
            Assert.False(valFirst < RateElement.Null);
            // | is directional. It holds only when the left element's last day, here day 2, is
            // directly followed by the right element's starting day, here day 3.
            Assert.True(valFirst | valSecond);
            Assert.False(valSecond | valFirst);
            Assert.True(RateElement.ValidForDatePeriod(valPeriod, new RateElement[] { valFirst, valSecond }));
            // Validation fails when days are left uncovered (valPeriod + 1 has four days), when an
            // element runs past the end, and when the starting day is 0, because starting days
            // count from 1.
            Assert.False(RateElement.ValidForDatePeriod(valPeriod + 1, new RateElement[] { valFirst, valSecond }));
            Assert.False(RateElement.ValidForDatePeriod(valPeriod, new RateElement[] { valFirst, new RateElement(150, 3, 2) }));
            Assert.False(RateElement.ValidForDatePeriod(valPeriod, new RateElement[] { new RateElement(100, 0, 3) }));
            Assert.False(RateElement.AreContiguous(valFirst, new RateElement(150, 4, 1)));
        }

        [Fact]
        public void RejectsZeroDaysAndNull()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new RateElement(100, 1, 0));
            Assert.True(RateElement.Null.IsNull);
            Assert.Equal("RateElement.Null", RateElement.Null.ToString());
            Assert.Throws<NullReferenceException>(() => (double) RateElement.Null);
        }
    }
}
