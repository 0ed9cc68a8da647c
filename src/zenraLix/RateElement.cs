using System;
using System.Text;

/// <summary>
/// This namespace contains a set of classes that allow for the calculation of the lowest
/// possible rate for a specified rate period. The rate period can be broken into smaller
/// periods with different possible combinations of InventoryRates, and the overall lowest
/// rate calculated.
/// </summary>
namespace zenraLix
{
    /// <summary>
    /// This class represents a value type that contains an amount, number of days that amount
    /// applies to, and the starting day of that amount.
    /// </summary>
    [Serializable]
    public struct RateElement
    {
        /// <summary>
        /// Sentinel returned by Null: a NaN amount with uint.MaxValue as both starting day and
        /// days. NaN never equals itself, so == is false even for Null against Null; test with
        /// IsNull instead.
        /// </summary>
        private static RateElement __valNull;  // defines a Null value for this value type.

        private double    _dblAmount;     // money value.
        private uint      _uintStartingDay;
        private uint      _uintDays;      // number of days this amount applies to.

        /// <summary>
        /// This constructor initializes a rate element object.
        /// </summary>
        /// <param name="Amount">Money value or amount for the rate.</param>
        /// <param name="StartingDay">Relative starting day that this rate element applies.</param>
        /// <param name="Days">Number of days this amount applies, beginning with the starting day.</param>
        public RateElement(double Amount, uint StartingDay, uint Days)
        {
            // there is not much use for a RateElement that specifies zero days.
            if (Days > 0)
            {
                _dblAmount = Amount;
                _uintStartingDay = StartingDay;
                _uintDays = Days;
            }
            else
                throw new System.ArgumentOutOfRangeException("Days", Days, "RateElement must represent at least one day.");
        }

        /// <summary>
        /// Static constructor defines the _valNull value of the structure.
        /// </summary>
        static RateElement()
        {
            // uint.MaxValue days passes the constructor's greater-than-zero check, so the sentinel
            // goes through the normal constructor.
            RateElement.__valNull = new RateElement(double.NaN, uint.MaxValue, uint.MaxValue);
        }

        /// <summary>
        /// This method determines if The elements in the argument passed are contigous. To be contiguous
        /// then the last element in the set << Element A >> must have the next day after the day of the
        /// last element of the set.  <<Element B>>  That is the last day for <<Element A>> is one day less
        /// than the starting day for <<Element B>>.
        /// </summary>
        /// <param name="RateElements">Array of elements to be tested.</param>
        /// <returns>True/False if the elements are contiguous.</returns>
        public static bool AreContiguous(params RateElement[] RateElements)
        {
            // An empty array or a single element never enters the loop and counts as contiguous.
            bool	blCont = true;

            // test each element to the next element
            for (int i = 0; i < RateElements.Length - 1; i++)
            {
                // Order matters because | only checks the left element against the right one.
                // (100,1,2) then (150,3,1) passes since 1 + 2 = 3, but the reverse order fails.
                if ((blCont = (blCont & (RateElements[i] | RateElements[(i+1)]))) == false)
                    break;
            }

            return blCont;
        }

        /// <summary>
        /// This method determines if the specified elements are valid for the date period rate provided.
        /// Valid for the date period provided means that the group of elements can represent the rate
        /// period with no loops or gaps, nor can the excede the duration ot the rate period.
        /// </summary>
        /// <param name="RatePeriod">A date period rate, or period.</param>
        /// <param name="Elements">An array of elements to be tested for validity.</param>
        /// <returns>True/False if they are valid.</returns>
        public static bool ValidForDatePeriod(DatePeriod RatePeriod, RateElement[] Elements)
        {
            int		intCount = 0;
            // There is one slot per day of the period, counted inclusively, so a 03-01 to 03-03
            // period gives Span.Days + 1 = 3 slots. Day numbers are 1-based, so day i uses slot i
            // - 1.
            bool[]	blDays = new bool[RatePeriod.Span.Days + 1];

            if (RateElement.AreContiguous(Elements) == true)
            {
                foreach (RateElement Elmt in Elements)
                {
                    for (uint i = Elmt.StartingDay; i < (Elmt.StartingDay + Elmt.Days); i++)
                    {
                        // Rejects day 0, any day past the last slot, and a day an earlier element
                        // already claimed. The checks run in this order so slot i - 1 is read only
                        // when it exists.
                        if (i == 0 || i > blDays.Length || blDays[i-1] == true)
                        {
                            // Zeroing the count makes the final comparison fail.
                            intCount = 0;
                            break;
                        }
                        else
                        {
                            blDays[i-1] = true;
                            intCount++;
                        }
                    }

                    // Every element covers at least one day, so a zero count here can only follow
                    // a rejected element. The remaining elements are not checked.
                    if (intCount == 0)
                        break;
                }
            }

            // With no gaps, overlaps or days outside the period, an equal count means every day is
            // covered exactly once. Non-contiguous or empty input leaves the count at 0 and
            // returns false.
            return (intCount == RatePeriod.Span.Days + 1);
        }
        public bool IsNull
        {
            // All three sentinel fields must match, because a real element may itself carry a NaN
            // amount.
            get { return double.IsNaN(this.Amount) && this.StartingDay == uint.MaxValue && this.Days == uint.MaxValue; }
        }

        public static RateElement Null
        {
            get { return RateElement.__valNull; }
        }

        public double TotalAmount
        {
            // Amount is per day, so 80 over 3 days totals 240.
            get { return (this._dblAmount * this._uintDays); }
        }

        public double Amount
        {
            get { return this._dblAmount; }
        }

        public uint StartingDay
        {
            get { return this._uintStartingDay; }
        }

        public uint Days
        {
            get { return this._uintDays; }
        }

        public override bool Equals(object obj)
        {
            // Any other type, null included, throws rather than returning false.
            if (!(obj is RateElement))
                throw new System.Exception("Compared object is not a RateElement object.");

            return this == (RateElement) obj;
        }

        public override int GetHashCode()
        {
            // Hashes the amount only. This stays consistent with ==, since equal elements always
            // share an amount.
            return this._dblAmount.GetHashCode ();
        }

        /// <summary>
        /// This method provides implicit conversion from a RateElement value type to a double
        /// value.
        /// </summary>
        /// <param name="operandA">RateElement value to be converted.</param>
        /// <returns>Returns the amount associated with the RateElement.</returns>
        public static implicit operator double (RateElement operandA)
        {
            // RateElement is a Money value, it casts as a double fairly straight forward.
            double	dblMoney = operandA.Amount;
            
            // cant convert Null's
            if (operandA.IsNull)
                throw new System.NullReferenceException("Can not convert a Null RateElement.");
            
            // Reached only for non-Null elements, because a Null one throws NullReferenceException
            // above.
            return dblMoney;
        }
        
        /// <summary>
        /// This method provides an implicit conversion from the RateElement value type to
        /// a string value.
        /// </summary>
        /// <param name="operandA">RateElement value to be converted.</param>
        /// <returns>Returns the string representation of the RateElement.</returns>
        public static implicit operator string (RateElement operandA)
        {
            // Gives "amount,startingDay,days", such as "80,2,3", which is the form the string
            // conversion parses. Null gives "RateElement.Null".
            return operandA.ToString();
        }

        /// <summary>
        /// This method provides implicit conversion from a string value to the RateElement
        /// value type.
        /// </summary>
        /// <param name="operandA">String to be converted.</param>
        /// <returns>Returns the RateElement value equivalent.</returns>
        public static implicit operator RateElement (string operandA)
        {
            string[]	strVals = operandA.Split(new char[]{','});
            double		dblMoney = 0;
            uint		uintStartingDay = 0, uintDays = 1;
            
            // A string without exactly three comma-separated parts is not rejected. It becomes
            // amount 0, starting day 0 and one day, so "RateElement.Null" does not convert back to
            // Null.
            if (strVals.Length == 3)
            {
                // Parse failures are rethrown as ArgumentException naming the field, so callers
                // see one exception type.
                try { dblMoney = double.Parse(strVals[0]); }
                catch { throw new System.ArgumentException("A numerical value for Amount was expected.", "RateElement.Amount"); };
                try { uintStartingDay = uint.Parse(strVals[1]); }
                catch { throw new System.ArgumentException("A numerical Starting Day value was expected.", "RateElement.StartDay"); };
                try { uintDays = uint.Parse(strVals[2]); }
                catch { throw new System.ArgumentException("A numerical Day value was expected.", "RateElement.Days"); };
        	}
        
        	// A parsed day count of 0 is rejected here by the constructor with
        	// ArgumentOutOfRangeException.
        	return new RateElement(dblMoney, uintStartingDay, uintDays);
        }
        
        /// <summary>
        /// This method provides an equality operator between RateElements.
        /// </summary>
        /// <param name="operandA">RateElement used for comparison.</param>
        /// <param name="operandB">RateElement to be compared.</param>
        /// <returns>True/False if both values are equal.</returns>
        public static bool operator == (RateElement operandA, RateElement operandB)
        {
            // two RateElements are considered equal if they have the same amount, start day, and days.
            return (operandA.Amount == operandB.Amount && 
            		operandA.StartingDay == operandB.StartingDay &&
            		operandA.Days == operandB.Days);
        }
        
        /// <summary>
        /// This method provides an inequality operator between Rate Elements.
        /// </summary>
        /// <param name="operandA">RateElement used for comparison.</param>
        /// <param name="operandB">RateElement to be compared.</param>
        /// <returns>True/False if both values are not equal.</returns>
        public static bool operator !=( RateElement operandA, RateElement operandB)
        {
            // two RateElements are considered not equal if they have different amounts, start days, or days.
            return (operandA.Amount != operandB.Amount ||
            		operandA.StartingDay != operandB.StartingDay ||
            		operandA.Days != operandB.Days);         
        }

        /// <summary>
        /// This method provides a comparison operator between RateElements.
        /// </summary>
        /// <param name="operandA">RateElement used for comparison.</param>
        /// <param name="operandB">RateElement to be compared.</param>
        /// <returns>True/False if Rate A is less than Rate B.</returns>
        public static bool operator <( RateElement operandA, RateElement operandB)
        {
            // we compare the Total Amounts.
            return (!operandA.IsNull && !operandB.IsNull &&
                     operandA.TotalAmount < operandB.TotalAmount);
        }
        
        /// <summary>
        /// This method provides a comparison operator between RateElements.
        /// </summary>
        /// <param name="operandA">RateElement used for comparison.</param>
        /// <param name="operandB">RateElement to be compared.</param>
        /// <returns>True/False if Rate A is greater than Rate B.</returns>
        public static bool operator >( RateElement operandA, RateElement operandB)
        {
            // we compare the Total Amounts.
            return (!operandA.IsNull && !operandB.IsNull &&
                     operandA.TotalAmount > operandB.TotalAmount);
        }
        
        /// <summary>
        /// This method provides a comparison operator for RateElements.
        /// </summary>
        /// <param name="operandA">RateElement used for comparison.</param>
        /// <param name="operandB">RateElement to be compared.</param>
        /// <returns>True/False if Rate A is less than or equal to Rate B.</returns>
        public static bool operator <=( RateElement operandA, RateElement operandB)
        {
            // we compare the Total Amounts.
            return (!operandA.IsNull && !operandB.IsNull &&
                     operandA.TotalAmount <= operandB.TotalAmount);
        }
        
        /// <summary>
        /// This method provides a comparison operator for RateElements.
        /// </summary>
        /// <param name="operandA">RateElement used for comparison.</param>
        /// <param name="operandB">RateElement to be compared.</param>
        /// <returns>True/False if Rate A is greater than or equal to Rate B.</returns>
        public static bool operator >=( RateElement operandA, RateElement operandB)
        {
            // we compare the Total Amounts.
            return (!operandA.IsNull && !operandB.IsNull &&
                     operandA.TotalAmount >= operandB.TotalAmount);
        }
        

        /// <summary>
        /// This method provides a concatenation operator for RateElements. It takes Rate Element A
        /// and compares the ending day with the starting day of Rate Element B.  If they are equal,
        /// then A is contiguous to B.
        /// </summary>
        /// <param name="operandA">RateElement used for comparison.</param>
        /// <param name="operandB">RateElement to be compared.</param>
        /// <returns>True/False if Rate A ends on the day before B begins.</returns>
        public static bool operator |( RateElement operandA, RateElement operandB)
        {
            // True when B starts the day after A's last day: (100,1,2) covers days 1 and 2, so B
            // must start on day 3. The operator is not symmetric, and a Null on either side gives
            // false.
            return (!operandA.IsNull && !operandB.IsNull &&
                     ((operandA.StartingDay + operandA.Days) == operandB.StartingDay));
        }        
        
        /// <summary>
        /// This method returns a string representation of this RateElement value
        /// type.
        /// </summary>
        /// <returns>Returns the RateElement as a string value.</returns>
        public override string ToString()
        {
            StringBuilder	strBuff = new StringBuilder();
        
            // Non-Null output uses the comma form that the string conversion reads back.
            if (!this.IsNull)
            {
                strBuff.Append(this.Amount);
                strBuff.Append(",");
                strBuff.Append(this.StartingDay);
                strBuff.Append(",");
                strBuff.Append(this.Days);
            }
            else
                strBuff.Append("RateElement.Null");                
            
            return strBuff.ToString();
        }
    }
}
