using System;

/// <summary>
/// This namespace contains a set of classes that allow for the calculation of the lowest
/// possible rate for a specified rate period. The rate period can be broken into smaller
/// periods with different possible combinations of InventoryRates, and the overall lowest
/// rate calculated.
/// </summary>
namespace zenraLix
{
    /// <summary>
    /// This class is used to determine the lowest possible rate for the date period given. Date
    /// rates are included in a bin by their starting day. Each bin has a collection of id/date-period
    /// pairs for its starting day that have the appropriate rate information. Rates get added to the bin
    /// with its starting date.
    /// </summary>
    [Serializable]
    public class RateCalculator
    {
        /// <summary>
        /// Holds one bin per starting day of the rate period, looked up by date in IncludeRate and
        /// LowestRate.
        /// </summary>
        private LowestRateBins	_objRatesBin;
        private DatePeriod		_objDatePeriod;

        /// <summary>
        /// This constructor initializes a rate calculator object.
        /// </summary>
        /// <param name="RatePeriod">Date Period to receive rates.</param>
        public RateCalculator(DatePeriod RatePeriod)
        {
            // The bins are built from this period, so a non-null period is required before any
            // rate can be binned.
            if (!RatePeriod.IsNull)
            {
                this._objDatePeriod = RatePeriod;
                this._objRatesBin = new LowestRateBins(RatePeriod);
            }
            else
                throw new System.ArgumentException("Can not instantiate a RateCalculator with a Null RatePeriod.", "RatePeriod");
        }

        /// <summary>
        /// This constructor initializes a rate calculator object.
        /// </summary>
        /// <param name="FromDate">Starting date for rate period being represented.</param>
        /// <param name="ToDate">Ending date for rate period being represented.</param>
        public RateCalculator(System.DateTime FromDate, System.DateTime ToDate)
            : this (new DatePeriod(FromDate, ToDate))
        {
        }

        /// <summary>
        /// This constructor initializes a rate caculator object.
        /// </summary>
        /// <param name="FromDate">Starting date for rate period being represented.</param>
        /// <param name="ToDate">Ending date for rarte amount being represented.</param>
        public RateCalculator(string FromDate, string ToDate)
            : this (System.DateTime.Parse(FromDate), System.DateTime.Parse(ToDate))
        {
        }

        public DatePeriod RatePeriod
        {
            // Set only in the constructor, so the period always matches the bins built from it.
            get { return _objDatePeriod; }
        }

        /// <summary>
        /// This method returns the possible InventoryRates combinations based off the type of rates
        /// with the overall lowest price for the rate period.
        /// </summary>
        public CombinedRate[] LowestRates()
        {
            CombinedRate[]	objAllLowest = null;
            
            try 
            {
                objAllLowest = this.LowestRate(this.RatePeriod.FromDate, this.RatePeriod.ToDate);
            }
            catch (System.ArgumentException)
            {
                // no rates were bin for the rate period, or gaps in the rates were found.
            }
            catch (System.Exception ex)
            {
                // something was very wrong. We throw it on up the chain.
                throw ex;
            }
            
            // Null when LowestRate raised an ArgumentException, and an empty array when no
            // combination covers the whole period, so callers must handle both.
            return objAllLowest;
        }

        /// <summary>
        /// This method associates an inventory rate with a set of Id's.
        /// </summary>
        /// <param name="NewInventoryRate">Inventory rate to be included.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(InventoryRate NewInventoryRate)
        {
            bool blIncluded = false;
            
            // IMPORTANT: a rate needs to be associated with one of the DatePeriod objects in this collection to be
            // considered for lowest rate. The calculator starts out with breaking the total rate period into various
            // small units.  Typicality, daily.  This helps us get the lowest rate possible. We drop rates into the lowest bins
            // by the day that they start. For example a rate period of 1/1/2003 to 1/2/2003 would have two bins. The one for 1/1
            // and the one for 1/2.  Note that 1/2's only valid date period would be 1/2-1/2, we don't abbreviate the rate
            // period to the 24 hour overlap with the 1/1 date period. The overlap only occurs during the LowestRate call
            // when other rates are being combined.
            //
            // WHAT do we want to know eventually?
            //
            // 1. The lowest rate possible for the whole rate period, or
            // 2. The lowest combination of rates that could be used to produce the lowest rate possible for the entire stay,
            //    perhaps saving a booking sequence to permit the same Id/rate combination to be used some other time frame.

            blIncluded = this._objRatesBin[NewInventoryRate.RatePeriod.FromDate].AddRate(NewInventoryRate);
            
            return blIncluded;
        }

        /// <summary>
        /// This method associates an inventory rate with a set of Id's.
        /// </summary>
        /// <param name="NewInventoryRates">Inventory rates to be included.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(InventoryRate[] NewInventoryRates)
        {
            bool blIncluded = true;

            foreach (InventoryRate NewRate in NewInventoryRates)
            {
                // The &= operator still runs the call each time, so every rate is attempted even
                // after one fails. The result is true only if all were included, and it is true
                // for an empty array.
                blIncluded &= this.IncludeRate(NewRate);
            }
            
            return blIncluded;
        }

        /// <summary>
        /// This method associates a rate with a set of Id's.
        /// </summary>
        /// <param name="RatePeriod">Date period of rate.</param>
        /// <param name="Amount">Amount to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(DatePeriod RatePeriod, double Amount)
        {
            // A single amount is wrapped in a one-element array, so this overload builds the same
            // kind of InventoryRate as the params overload.
            return (this.IncludeRate(new InventoryRate(RatePeriod, new double[] {Amount})));
        }
        
        /// <summary>
        /// This method associates a rate with a set of Id's.
        /// </summary>
        /// <param name="FromDate">Starting date of rate.</param>
        /// <param name="ToDate">Ending date for the rate.</param>
        /// <param name="Amount">Amount to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(System.DateTime FromDate, System.DateTime ToDate, double Amount)
        {
            return (this.IncludeRate(new InventoryRate(FromDate, ToDate, new double[] {Amount})));
        }

        /// <summary>
        /// This method associates a rate with a set of Id's.
        /// </summary>
        /// <param name="FromDate">Starting date of rate.</param>
        /// <param name="ToDate">Ending date for the rate.</param>
        /// <param name="Amount">Amount to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(string FromDate, string ToDate, double Amount)
        {
            return (this.IncludeRate(new InventoryRate(FromDate, ToDate, new double[] {Amount})));
        }

        /// <summary>
        /// This method associates a rate with an id.
        /// </summary>
        /// <param name="RatePeriod">Date period of rate.</param>
        /// <param name="Amount">Amounts to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(DatePeriod RatePeriod, params double[] Amounts)
        {
            return (this.IncludeRate(new InventoryRate(RatePeriod, Amounts)));
        }
        
        /// <summary>
        /// This method associates a set of rates with a set of Id's.
        /// </summary>
        /// <param name="FromDate">Starting date of rate.</param>
        /// <param name="ToDate">Ending date for the rate.</param>
        /// <param name="Amount">Amounts to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(System.DateTime FromDate, System.DateTime ToDate, params double[] Amounts)
        {
            return (this.IncludeRate(new InventoryRate(FromDate, ToDate, Amounts)));
        }

        /// <summary>
        /// This method associates a set of rates with a set of Id's.
        /// </summary>
        /// <param name="FromDate">Starting date of rate.</param>
        /// <param name="ToDate">Ending date for the rate.</param>
        /// <param name="Amount">Amounts to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(string FromDate, string ToDate, params double[] Amounts)
        {
            return (this.IncludeRate(new InventoryRate(FromDate, ToDate, Amounts)));
        }

        /// <summary>
        /// This method associates a rate with a set of Id's.
        /// </summary>
        /// <param name="RatePeriod">Date period of rate.</param>
        /// <param name="Amount">Amount to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(DatePeriod RatePeriod, params RateElement[] RateElements)
        {
            return (this.IncludeRate(new InventoryRate(RatePeriod, 0, RateElements)));
        }
        
        /// <summary>
        /// This method associates a rate with a set of Id's.
        /// </summary>
        /// <param name="FromDate">Starting date of rate.</param>
        /// <param name="ToDate">Ending date for the rate.</param>
        /// <param name="Amount">Amount to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(System.DateTime FromDate, System.DateTime ToDate, params RateElement[] RateElements)
        {
            return (this.IncludeRate(new InventoryRate(FromDate, ToDate, RateElements)));
        }

        /// <summary>
        /// This method associates a rate with a set of Id's.
        /// </summary>
        /// <param name="FromDate">Starting date of rate.</param>
        /// <param name="ToDate">Ending date for the rate.</param>
        /// <param name="Amount">Amount to be associated.</param>
        /// <returns>True/False if the rate was included.</returns>
        public bool IncludeRate(string FromDate, string ToDate, params RateElement[] RateElements)
        {
            return (this.IncludeRate(new InventoryRate(FromDate, ToDate, RateElements)));
        }

        /// <summary>
        /// This method determines the lowest rate amount for the rate period given.
        /// </summary>
        /// <param name="FromDate">Starting date &gt;= 1/1/1753.</param>
        /// <param name="ToDate">Ending date &lt;= 12/31/9999.</param>
        /// <returns>Returns a combined rate, an array of rate info.</returns>
        protected virtual CombinedRate[] LowestRate(System.DateTime FromDate, System.DateTime ToDate)
        {
            CombinedRate[] objLowest = null;
            // Starting at double.MaxValue lets the first complete combination always win its
            // comparison.
            double         dblLowestSoFar = double.MaxValue;
            LowestRateBin  objBin = this._objRatesBin[FromDate];
            CombinedRate[] objNextLowest = null;
            CombinedRate   objFrom = CombinedRate.Null;
            CombinedRate   objNextLow = CombinedRate.Null;
            // Reused as the write index when copying combinations into objLowest.
            int            i = 0;

            // for FromDate, we use the rate with the lowest amount for that ID
            // if the lowest rate period is shorter than the rate period specified,
            // then we must call LowestRate again with the shorter rate period. The EndDate is unchanged.
            // Once we get the lowest rate possible for the rest of the stay.  We take the lowest rate possible
            // for the rate period in our bin and create a BookingSequence with the two, adding its total amount
            // into the lowest Amount if its less than what is already there.

            // We go through all the rates to get the lowest one first.. to get the starting guess....
            // cant do it the efficient way...got to go through all the rates, all the way down.
            // Don't want to check them twice (though prob not to bad since they have to be in order by date).
            foreach (int intID in objBin.PeriodIntervals)
            {
                // Each rate starting on FromDate is wrapped alone so it can be added to a
                // remainder with the + operator.
                objFrom = new CombinedRate(new InventoryRate[] {objBin[intID]});
  
                // A rate ending before ToDate needs another rate starting the next day to finish
                // the period, so the remainder is solved recursively; one ending on or after
                // ToDate covers the rest alone, even if it runs past it. Days are inclusive: a
                // 1/1-1/2 rate in a 1/1-1/5 period leads to a search over 1/3-1/5.
                if (objFrom.RatePeriod.ToDate < ToDate)
                {
                    // go for the next rate...
                    objNextLowest = this.LowestRate(objFrom.RatePeriod.ToDate.AddDays(1), ToDate);
                    
                    // An empty sub-result means no chain of rates reaches ToDate from that day, so
                    // this starting rate is skipped.
                    if (objNextLowest.Length > 0)
                    {
                        // get a combined rate of the two rates used. We need to see if this one is lower.
                        objNextLow = objFrom + objNextLowest[0];

                        // Only the first sub-result is priced. With this class's LowestRate, every
                        // result holds zero or one entry, so that entry is the whole remainder.
                        // Strict less-than keeps the earlier of two equally priced options.
                        if ((double) objNextLow < dblLowestSoFar)
                        {
                            // we only care about the BookingSequence.
                                                        
                            objLowest = new CombinedRate[objNextLowest.Length];
                            
                            // save the amount...
                            dblLowestSoFar = objNextLow;
                            
                            // we need to put together the lowest booking combination.
                            // concatenate and copy it back to the return array.
                            i = 0;
                            // Each remainder combination gets this starting rate in front, so
                            // objLowest stays the same length as objNextLowest.
                            foreach (CombinedRate objSeq in objNextLowest)
                                objLowest[i++] = objFrom + objSeq;
                        }
                    }
                }
                else
                {
                    // this is the last one.
                	if ((double) objFrom < dblLowestSoFar)
                	{
			            // A single rate that covers the rest replaces any chained combination
			            // found so far when it is cheaper.
			            objLowest = new CombinedRate[1] {objFrom};
			            dblLowestSoFar = objFrom;
                	}
                }
            }

            // No rate in this bin reaches ToDate. An empty array rather than null lets the caller
            // test Length.
            if (objLowest == null)
                objLowest = new CombinedRate[0];

            return objLowest;
        }
    }
}
