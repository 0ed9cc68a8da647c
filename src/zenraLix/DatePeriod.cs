namespace zenraLix {
	using System;
	using System.Text;
	#region Public Structure DatePeriod
	/// <summary>
	/// DatePeriod - A Date range structure.
	/// This structure encapsulates a period of time interval. The interval is composed of one or two date object. One being the starting date, the other being the ending date.
	/// Valid designations would be January 1st, 2000 to January 1st, 2000; October 12th, 2001 to December 25th, 2001.
	/// </summary>
	[Serializable()]
	public struct DatePeriod {
		#region Private Static Fields
		/// <summary>
		/// Null runs from MinValue to MinValue. A default(DatePeriod) has the same fields, so it is
		/// also IsNull.
		/// </summary>
		private static DatePeriod __valNull;
		#endregion

		#region Private Fields
		private DateTime[] _valDates;
		private DateTime _valFromDate;
		private DateTime _valToDate;
		private TimeSpan _valSpan;
		#endregion
		
		#region Constructors
		static DatePeriod() {
			__valNull = new DatePeriod(DateTime.MinValue, DateTime.MinValue);
		}
		
		/// <summary>
		/// Create a DatePeriod object with two Strings representing dates.
		/// </summary>
		/// <param name="FromDate">String representation of a Date.</param>
		/// <param name="ToDate">String representation of a Date.</param>
		public DatePeriod(String FromDate, String ToDate) : this(DateTime.Parse(FromDate), DateTime.Parse(ToDate)) {
		}

		/// <summary>
		/// Create a DatePeriod object with two DateTimes representing the dates.
		/// </summary>
		/// <param name="FromDate">Date</param>
		/// <param name="ToDate">Date</param>
		public DatePeriod(DateTime FromDate, DateTime ToDate) {
			// This field is never set to anything else, so Dates builds a new array on every call.
			this._valDates = null;
			// Dates given in reverse are swapped, so FromDate <= ToDate always holds.
			if (FromDate <= ToDate) {
				this._valFromDate = FromDate;
				this._valToDate = ToDate;
			} else {
				this._valFromDate = ToDate;
				this._valToDate = FromDate;
			}
			// The span includes any time of day. The day count used throughout is Span.Days + 1.
			// Example: the 1st to the 3rd gives Span.Days 2, which counts as 3 days.
			this._valSpan = this._valToDate - this._valFromDate;
		}
		#endregion
		
		#region Public Static Methods
		public static DatePeriod Null { get { return __valNull; } }
		
		/// <summary>
		/// Ensures all parameter DatePeriods are contiguous.
		/// </summary>
		/// <param name="DatePeriods">Array of DatePeriods to check.</param>
		/// <returns>Returns true if all DatePeriods are contiguous. False otherwise.</returns>
		public static bool AreContiguous(params DatePeriod[] DatePeriods) {
			// Pairs are checked in the given order. Zero or one period returns true, and the first
			// gap stops the scan with false.
			bool blnResult = true;
			
			for (int I=0; I<DatePeriods.Length-1; I++) {
				if (!(blnResult = blnResult && (DatePeriods[I]|DatePeriods[I+1]))) {
					break;
				}
			}

			return blnResult;
		}
		#endregion
		
		
		
		#region Public Static Operators
		/// <summary>
		/// Overloaded equality (==) operator for DatePeriod.  Compares two DatePeriods to check if their components are equal.
		/// </summary>
		/// <param name="operandA">A DatePeriod.</param>
		/// <param name="operandB">A DatePeriod.</param>
		/// <returns>True if both the FromDates and ToDates of the DatePeriods are equal. False otherwise.</returns>
		public static bool operator ==(DatePeriod operandA, DatePeriod operandB) {
			// Both dates must match exactly, including time of day. Two Nulls are equal here,
			// unlike with the ordering operators.
			return (operandA.FromDate==operandB.FromDate)&&(operandA.ToDate==operandB.ToDate);
		}
		
		/// <summary>
		/// Overloaded inequality (!=) operator for DatePeriod.  Compares two DatePeriods to check if their components are unequal.
		/// </summary>
		/// <param name="operandA">A DatePeriod.</param>
		/// <param name="operandB">A DatePeriod.</param>
		/// <returns>True if either the FromDates and ToDates of the DatePeriods are unequal. False otherwise.</returns>
		public static bool operator !=(DatePeriod operandA, DatePeriod operandB) {
			return operandA.FromDate!=operandB.FromDate||operandA.ToDate!=operandB.ToDate;
		}
		
		/// <summary>
		/// Overloaded less-than (<) operator for DatePeriod. Checks if the left operand's DatePeriod preceeds the right operand's DatePeriod.
		/// </summary>
		/// <param name="operandA">Left hand DatePeriod</param>
		/// <param name="operandB">Right hand DatePeriod</param>
		/// <returns>True if the left-hand DatePeriod's FromDate precedes the right-hand DatePeriod's FromDate. False if otherwise.</returns>
		/// <remarks>False if one or both DatePeriods are null.</remarks>
		public static bool operator <(DatePeriod operandA, DatePeriod operandB) {
			// Ordering looks only at FromDate, so periods with the same start are neither less nor
			// greater, whatever their ends. With a Null operand all four ordering operators are
			// false, so <= is not the negation of >.
			return (!operandA.IsNull) && (!operandB.IsNull) && (operandA.FromDate < operandB.FromDate);
		}
		
		/// <summary>
		/// Overloaded greater-than (>) operator for DatePeriod. Checks if the left operand's DatePeriod follows the right operand's DatePeriod.
		/// </summary>
		/// <param name="operandA">Left hand DatePeriod</param>
		/// <param name="operandB">Right hand DatePeriod</param>
		/// <returns>True if the left-hand DatePeriod's FromDate follows the right-hand DatePeriod's FromDate. False if otherwise.</returns>
		/// <remarks>False if one or both DatePeriods are null.</remarks>
		public static bool operator >(DatePeriod operandA, DatePeriod operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) && (operandA.FromDate > operandB.FromDate);
		}
		
		/// <summary>
		/// Overloaded less-than-or-equal (<=) operator for DatePeriod. Checks if the left operand's DatePeriod precedes or equals the right operand's DatePeriod.
		/// </summary>
		/// <param name="operandA">Left hand DatePeriod</param>
		/// <param name="operandB">Right hand DatePeriod</param>
		/// <returns>True if the left-hand DatePeriod's FromDate preceeds or equals the right-hand DatePeriod's FromDate. False if otherwise.</returns>
		/// <remarks>False if one or both DatePeriods are null.</remarks>
		public static bool operator <=(DatePeriod operandA, DatePeriod operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) && (operandA.FromDate <= operandB.FromDate);
		}
		
		/// <summary>
		/// Overloaded greater-than-or-equal (>=) operator for DatePeriod. Checks if the left operand's DatePeriod follows or equals the right operand's DatePeriod.
		/// </summary>
		/// <param name="operandA">Left hand DatePeriod</param>
		/// <param name="operandB">Right hand DatePeriod</param>
		/// <returns>True if the left-hand DatePeriod's FromDate follows or equals the right-hand DatePeriod's FromDate. False if otherwise.</returns>
		/// <remarks>False if one or both DatePeriods are null.</remarks>
		public static bool operator >=(DatePeriod operandA, DatePeriod operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) && (operandA.FromDate >= operandB.FromDate);
		}
		
		/// <summary>
		/// Overloaded "occurs before" (|) operator for DatePeriod. Checks if one DatePeriod immediately occurs before another DatePeriod.
		/// </summary>
		/// <param name="operandA">Left hand DatePeriod</param>
		/// <param name="operandB">Right hand DatePeriod</param>
		/// <returns>True if either DatePeriod immediately preceeds the other. Order independent operator. False if otherwise.</returns>
		/// <remarks>False if one or both DatePeriods are null.</remarks>
		public static bool operator |(DatePeriod operandA, DatePeriod operandB) {
			// The operands are ordered by start date first, so the result does not depend on which
			// side holds the earlier period.
			DatePeriod earlyDate = operandA;
			DatePeriod lateDate = operandB;
			
			if (operandA > operandB) {
				earlyDate = operandB;
				lateDate = operandA;
			}
			
			// TimeSpan.Days truncates, so adjacent means the later start is at least one and less
			// than two whole days after the earlier end. Example: the 1st–3rd and the 4th–6th give
			// 1 and are adjacent. The 1st–3rd and the 3rd–5th overlap, give 0, and are not
			// adjacent.
			return (!operandA.IsNull) && (!operandB.IsNull) && (((lateDate.FromDate - earlyDate.ToDate).Days == 1));
		}
		
		/// <summary>
		/// Overloaded addition (+) operator.
		/// </summary>
		public static DatePeriod operator +(DatePeriod operandA, DatePeriod operandB) {
			// Unlike CombinedRate addition, Null operands throw here instead of being skipped.
			DatePeriod dtpReturn = DatePeriod.Null;
			if ((!operandA.IsNull) && (!operandB.IsNull)) {
				if (operandA|operandB) {
					if (operandA < operandB) {
						// The merged period runs from the earlier start to the later end.
						dtpReturn = new DatePeriod(operandA.FromDate, operandB.ToDate);
					} else {
						dtpReturn = new DatePeriod(operandB.FromDate, operandA.ToDate);
					}
				} else {
					throw new Exception("DatePeriods are not contiguous!");
				}
			} else {
				throw new Exception("Can not add Null DatePeriods!");
			}
			
			return dtpReturn;
		}
		
		public static DatePeriod operator +(DatePeriod operandA, Int32 operandB) {
			// Moves only ToDate. A negative count that passes FromDate makes the constructor swap
			// the ends. Example: the 1st–3rd plus -5 becomes a period from two days before the 1st
			// up to the 1st.
			return new DatePeriod(operandA.FromDate, operandA.ToDate.AddDays(operandB));
		}
		
		public static DatePeriod operator +(DatePeriod operandA, TimeSpan operandB) {
			return new DatePeriod(operandA.FromDate, operandA.ToDate.Add(operandB));
		}
		
		public static DatePeriod operator -(DatePeriod operandA, Int32 operandB) {
			// Moves ToDate back. The same swap applies if it passes FromDate.
			return new DatePeriod(operandA.FromDate, operandA.ToDate.AddDays(-operandB));
		}
		
		public static DatePeriod operator -(DatePeriod operandA, TimeSpan operandB) {
			return new DatePeriod(operandA.FromDate, operandA.ToDate.Subtract(operandB));
		}
		
		public static DatePeriod operator >>(DatePeriod operandA, Int32 operandB) {
			// Shifts both ends by the same number of days, so Span is unchanged. AddDays throws if
			// either end leaves the DateTime range.
			return new DatePeriod(operandA.FromDate.AddDays(operandB), operandA.ToDate.AddDays(operandB));
		}
		public static DatePeriod operator <<(DatePeriod operandA, Int32 operandB) {
			return new DatePeriod(operandA.FromDate.AddDays(-operandB), operandA.ToDate.AddDays(-operandB));
		}
		#endregion

		#region Public Fields
		public DateTime[] Dates { get {
			DateTime[] valReturn = this._valDates;
			if (valReturn == null) {
				valReturn = new DateTime[this._valSpan.Days + 1];
				for (int I=0; I <= this._valSpan.Days; I++) {
					valReturn[I] = this._valFromDate.Add(new TimeSpan(I,0,0,0));
				}
			}
			return valReturn; } }
		
		/// <summary>
		/// Array index accessor for the Dates private field.
		/// </summary>
		/// <param name="Day">Index</param>
		/// <returns>DateTime value at the specified index from the Dates property.</returns>
		public DateTime this[int Day] { get {
			DateTime objReturn = DateTime.MinValue;
			
			// Valid indexes run from 0 to Span.Days inclusive.
			if (Day >= 0 && Day <= this._valSpan.Days) {
				objReturn = this.Dates[Day];
			} else {
				throw new ArgumentOutOfRangeException("Day", Day, "The Day value must be a value from 0 to N - 1 days. N being the number of days defined in the DatePeriod.");
			}

			return objReturn; } }
		public DateTime FromDate { get { return this._valFromDate; } }
		/// <summary>
		/// Determines if the DatePeriod is uninitialized.
		/// </summary>
		/// <returns>True if FromDate and ToDate are both equal to DateTime.MinValue.  Returns false otherwise.</returns>
		public bool IsNull { get { return ((this.FromDate == DateTime.MinValue)&&(this.ToDate == DateTime.MinValue)); } }
		/// <summary>
		/// Returns the ToDate private field.
		/// </summary>
		public DateTime ToDate { get { return this._valToDate; } }
		/// <summary>
		///  Returns the Span (numbers of days, hours, minutes, seconds apart of the DataPeriod object. 
		/// </summary>
		public TimeSpan Span { get { return this._valSpan; } }
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Ensures CheckedDate is within the span of FromDate and ToDate.
		/// </summary>
		/// <param name="CheckedDate">Date to check.</param>
		/// <returns>True if CheckedDate lies within the FromDate and ToDate.  False otherwise.</returns>
		public bool ValidDateInPeriod(DateTime CheckedDate) {
			// Inclusive at both ends, measured in whole days from FromDate.
			TimeSpan spnVariation = CheckedDate - this.FromDate;
			
			return (spnVariation.Days >= 0 && spnVariation.Days <= this._valSpan.Days);
		}

		/// <summary>
		///  Ensures CheckedDate is within the span of FromDate and ToDate.
		/// </summary>
		/// <param name="CheckedDate">String representation of Date to check.</param>
		/// <returns>True if CheckedDate lies within the FromDate and ToDate.  False otherwise.</returns>
		public bool ValidDateInPeriod(String CheckedDate) {
			// DateTime.Parse uses the current culture and throws on text it cannot parse.
			return this.ValidDateInPeriod(DateTime.Parse(CheckedDate));
		}
		
		/// <summary>
		/// Ensures CheckedPeriod is a proper subset of the DatePeriod.
		/// </summary>
		/// <param name="CheckedPeriod">DatePeriod to check.</param>
		/// <returns>True if CheckedPeriod is a proper subset of the current DatePeriod, false otherwise.</returns>
		public bool SubsetOfPeriod(DatePeriod CheckedPeriod) {
			// Inclusive at both ends, so an equal period counts as a subset.
			return (this.FromDate <= CheckedPeriod.FromDate && this.ToDate >= CheckedPeriod.ToDate);
		}
		
		/// <summary>
		/// Ensures the period from FromDate to ToDate is a proper subset of the DatePeriod.
		/// </summary>
		/// <param name="FromDate">Starting date of the period to check.</param>
		/// <param name="ToDate">Ending date of the period to check.</param>
		/// <returns>True if the checked period is a proper subset of the current DatePeriod, false otherwise.</returns>
		public bool SubsetOfPeriod(DateTime FromDate, DateTime ToDate) {
			return this.SubsetOfPeriod(new DatePeriod(FromDate, ToDate));
		}

		/// <summary>
		/// Ensures the period from FromDate to ToDate is a proper subset of the DatePeriod.
		/// </summary>
		/// <param name="FromDate">String representation of the starting date to check.</param>
		/// <param name="ToDate">String representation of the ending date to check.</param>
		/// <returns>True if the checked period is a proper subset of the current DatePeriod, false otherwise.</returns>
		public bool SubsetOfPeriod(String FromDate, String ToDate) {
			return this.SubsetOfPeriod(new DatePeriod(FromDate, ToDate));
		}

		/// <summary>
		/// Compares the current DatePeriod object with another DatePeriod object.
		/// </summary>
		/// <param name="obj">The DatePeriod object to compare with</param>
		/// <returns>True if both DatePeriods are equal, false otherwise.</returns>
		public override bool Equals(Object obj) {
			// Throws for any other type, including null, instead of returning false.
			if (!(obj is DatePeriod)) {
				throw new Exception("Compared object is not a DatePeriod object.");
			}

			return (this == ((DatePeriod) obj));
		}
		
		/// <summary>
		/// Returns a hashcode based on the FromDate of the DatePeriod object.
		/// </summary>
		/// <returns>Hashcode of the current DatePeriod object.</returns>
		public override int GetHashCode() {
			// Built from FromDate only. This stays consistent with ==, because equal periods share
			// a FromDate.
			return this.FromDate.GetHashCode();
		}
		
		/// <summary>
		/// Cast the DatePeriod object to its string representation.
		/// </summary>
		/// <returns>String representation of DatePeriod. ie. "yyyy/mm/dd - yyyy/mm/dd"</returns>
		public override String ToString() {
			StringBuilder stbReturn = new StringBuilder();
			
			if (!this.IsNull) {
				// ToShortDateString follows the current culture, so the text can differ between
				// machines.
				stbReturn.Append(this.FromDate.ToShortDateString());
				stbReturn.Append(" - ");
				stbReturn.Append(this.ToDate.ToShortDateString());
			} else {
				stbReturn.Append("DatePeriod.Null");
			}
			
			return stbReturn.ToString();
		}
		#endregion
	}
	#endregion
}
