using System;
using System.Collections.Specialized;

namespace zenraLix
{
	/// <summary>
	/// LowestRateBin - A structure to store IntervalDateRates with the following criteria:
	/// 
	/// 1. It is the start of a DatePeriod.
	/// 2. It is the lowest rate in the bin for that frequency of interval.
	/// </summary>
	[Serializable()]
	internal sealed class LowestRateBin
	{
		#region Private Static Fields
		private static LowestRateBin __valNull;
		#endregion
		
		#region Private Fields
		/// <summary>
		/// Keyed by a rate's Span.Days (0 for a one-day rate). Each entry holds the lowest rate
		/// seen for that length.
		/// </summary>
		private HybridDictionary _dicIntervalBins;
		private DateTime _valBinDate;
		private DatePeriod _objRatePeriod;
		#endregion

		#region Constructors
		static LowestRateBin() {
			__valNull = new LowestRateBin(DateTime.MinValue, DatePeriod.Null);
		}

		/// <summary>
		/// Natural constructor for a LowestRateBin object.  LowestRateBin is composed of the start date and the entire DatePeriod range.
		/// </summary>
		/// <param name="BinDate">Start date of bin.</param>
		/// <param name="RatePeriod">Rate period of bin.</param>
		public LowestRateBin(DateTime BinDate, DatePeriod RatePeriod) {
			// A capacity hint: a period has at most Span.Days + 1 distinct lengths.
			this._dicIntervalBins = new HybridDictionary(RatePeriod.Span.Days + 1);
			this._valBinDate = BinDate;
			this._objRatePeriod = RatePeriod;
		}
		#endregion

		#region Public Static Methods
		public static LowestRateBin Null { get { return __valNull;}}
		#endregion
		
		#region Public Fields
		/// <summary>
		/// Returns the date for the beginning of the interval.
		/// </summary>
		public DateTime BinDate { get { return this._valBinDate; } }
		
		/// <summary>
		/// Returns the entire date period of the bin.
		/// </summary>
		public DatePeriod RatePeriod { get { return this._objRatePeriod; } }
		
		/// <summary>
		/// Array index accessor for this class. Represents the lowest rate for each day interval for the DatePeriod defined by the constructor.
		/// </summary>
		public InventoryRate this[int PeriodInterval] { get {
		                                                    	InventoryRate objReturn = InventoryRate.Null;
		                                                    	// A boxed int key. HybridDictionary matches boxed
		                                                    	// ints by value, so a fresh box still finds the
		                                                    	// stored entry.
		                                                    	Object Index = PeriodInterval;
		                                                    	if (this._dicIntervalBins.Contains(Index)) {
			                                                    	objReturn = (InventoryRate) this._dicIntervalBins[Index];
		                                                    	} else {
			                                                    	throw new ArgumentOutOfRangeException("PeriodInterval", PeriodInterval, "Must be a value listed in the PeriodIntervals property.");
		                                                    	}
		                                                    	return objReturn; } }
		
		public int[] PeriodIntervals { get {
		                                  	// Keys come back in the dictionary's own order, which
		                                  	// is not sorted.
		                                  	int[] objReturn = new int[this._dicIntervalBins.Keys.Count];
		                                  	this._dicIntervalBins.Keys.CopyTo(objReturn, 0);
		                                  	return objReturn; } }
		#endregion
		
		#region Public Methods
		public bool AddRate(InventoryRate NewInventoryRate) {
			bool blnReturn = false;
			
			// Only rates lying within the bin's whole period, ends included, are taken. A Null
			// rate's period never fits a non-Null bin.
			if (this.RatePeriod.SubsetOfPeriod(NewInventoryRate.RatePeriod)) {
				Object objInterval = NewInventoryRate.RatePeriod.Span.Days;
				if (this._dicIntervalBins.Contains(objInterval)) {
					// Replaces only on a strictly lower rounded daily Amount. On a tie the first
					// rate added is kept and the method returns false.
					if (NewInventoryRate < (InventoryRate) this._dicIntervalBins[objInterval]) {
						this._dicIntervalBins[objInterval] = NewInventoryRate;
						blnReturn = true;
					}
				} else {
					this._dicIntervalBins.Add(NewInventoryRate.RatePeriod.Span.Days, NewInventoryRate);
					blnReturn = true;
				}
			}
				
			return blnReturn;
		}
		#endregion
	}
}
