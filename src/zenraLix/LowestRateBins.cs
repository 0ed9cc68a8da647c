/*
 * Splits a date period into one LowestRateBin per day and finds a day's bin from a DateTime; each
 * bin keeps its own start date but shares the whole period.
 */
using System;

namespace zenraLix
{
	/// <summary>
	/// Summary description for LowestRateBins.
	/// </summary>
	internal sealed class LowestRateBins
	{
		private DatePeriod _valRatePeriod;
		private LowestRateBin[] _objBins;

		public LowestRateBins(DatePeriod RatePeriod) {
			int intNumberOfBins = RatePeriod.Span.Days + 1;
			
			// Must be set before the loop, which reads each day through this.RatePeriod.
			this._valRatePeriod = RatePeriod;
			this._objBins = new LowestRateBin[intNumberOfBins];
			for (int I = 0; I < intNumberOfBins; I++) {
				this._objBins[I] = new LowestRateBin(this.RatePeriod[I], RatePeriod);
			}
		}

		public LowestRateBins(DateTime FromDate, DateTime ToDate) : this(new DatePeriod(FromDate, ToDate)) {
		}

		public LowestRateBins(String FromDate, String ToDate) : this(new DatePeriod(FromDate, ToDate)) {
		}

		public LowestRateBin this[DateTime Date] { get {
			LowestRateBin objReturn = null;
			
			if (this.RatePeriod.ValidDateInPeriod(Date)) {
				// The whole-day offset picks the bin: with a midnight FromDate of Jan 1, any time
				// on Jan 3 maps to index 2.
				objReturn = this._objBins[(Date - this.RatePeriod.FromDate).Days];
			} else {
				throw new ArgumentException(Date.ToString() + " is not within the date span of this rate bin.");
			}

			return objReturn; } }
			
		public DatePeriod RatePeriod { get { return this._valRatePeriod; } }
	}
}
