/*
 * Tests DatePeriod: building it from strings or DateTimes in either order, checking contiguity
 * with | and AreContiguous, and joining with +. It also covers shifting with >> and <<, changing
 * the end date by a day count or TimeSpan, day membership, indexing and text output.
 */
namespace CalculateLowestRate.Tests
{
    using System;
    using Xunit;
    using zenraLix;

    public class DatePeriodTests
    {
        [Fact]
        public void TakesItsDatesInEitherOrder()
        {
            // The dates are given latest first, and the constructor swaps them so that FromDate is
            // the earlier one.
            DatePeriod valPeriod = new DatePeriod("2026-03-04", "2026-03-01");

            Assert.Equal(new DateTime(2026, 3, 1), valPeriod.FromDate);
            Assert.Equal(new DateTime(2026, 3, 4), valPeriod.ToDate);
            Assert.True(valPeriod == new DatePeriod(new DateTime(2026, 3, 1), new DateTime(2026, 3, 4)));
        }

        [Fact]
        public void AddsOnlyContiguousPeriods()
        {
            DatePeriod valEarly = new DatePeriod("2026-03-01", "2026-03-02");
            DatePeriod valLate = new DatePeriod("2026-03-03", "2026-03-05");

            // | is true when one period ends the day before the other starts, whichever operand
            // comes first. It is false against Null.
            Assert.True(valLate | valEarly);
            Assert.False(valEarly | DatePeriod.Null);
            Assert.True(DatePeriod.AreContiguous(valEarly, valLate, new DatePeriod("2026-03-06", "2026-03-06")));
            // The first period ends on 2 March and the second starts on 4 March, so 3 March is a
            // gap.
            Assert.False(DatePeriod.AreContiguous(valEarly, new DatePeriod("2026-03-04", "2026-03-05")));
            Assert.True(valLate + valEarly == new DatePeriod("2026-03-01", "2026-03-05"));
            // Assert.Throws matches the exact type, so a failed join throws System.Exception
            // itself and not a subclass. Here valLate >> 1 starts on 4 March and leaves a one-day
            // gap.
            Assert.Throws<Exception>(() => valEarly + (valLate >> 1));
            Assert.Throws<Exception>(() => valEarly + DatePeriod.Null);
        }

        [Fact]
        public void Shifts()
        {
            DatePeriod valPeriod = new DatePeriod("2026-03-01", "2026-03-02");

            // >> and << move both ends by the given number of days, and 2026 is not a leap year,
            // so 1 March << 1 gives 28 February.
            Assert.True((valPeriod >> 2) == new DatePeriod("2026-03-03", "2026-03-04"));
            Assert.True((valPeriod << 1) == new DatePeriod("2026-02-28", "2026-03-01"));
            // + and - with an int move only ToDate: 2 March + 2 gives 4 March, and 2 March - 1
            // gives a single-day period.
            Assert.True(valPeriod + 2 == new DatePeriod("2026-03-01", "2026-03-04"));
            Assert.True(valPeriod - 1 == new DatePeriod("2026-03-01", "2026-03-01"));
            Assert.True(valPeriod + TimeSpan.FromDays(1) == new DatePeriod("2026-03-01", "2026-03-03"));
            Assert.True(valPeriod - TimeSpan.FromDays(2) == new DatePeriod("2026-02-28", "2026-03-01"));
        }

        [Fact]
        public void KnowsItsDays()
        {
            DatePeriod valPeriod = new DatePeriod("2026-03-01", "2026-03-03");

            Assert.True(valPeriod.ValidDateInPeriod("2026-03-03"));
            Assert.False(valPeriod.ValidDateInPeriod(new DateTime(2026, 2, 28)));
            // Both ends count as inside the period, so a subset may end on ToDate.
            Assert.True(valPeriod.SubsetOfPeriod("2026-03-02", "2026-03-03"));
            Assert.False(valPeriod.SubsetOfPeriod(new DateTime(2026, 3, 2), new DateTime(2026, 3, 4)));
            // The indexer is a zero-based day offset from FromDate, so a three-day period accepts
            // 0 to 2, and 3 throws.
            Assert.Equal(new DateTime(2026, 3, 2), valPeriod[1]);
            Assert.Equal(new DateTime(2026, 3, 3), valPeriod.Dates[2]);
            Assert.Throws<ArgumentOutOfRangeException>(() => valPeriod[3]);
            Assert.Equal(valPeriod.FromDate.ToShortDateString() + " - " + valPeriod.ToDate.ToShortDateString(), valPeriod.ToString());
            Assert.Equal("DatePeriod.Null", DatePeriod.Null.ToString());
        }
    }
}
