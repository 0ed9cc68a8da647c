/*
 * Joins date-contiguous InventoryRate values into one combined price. The constructor checks that
 * each neighbouring pair touches through DatePeriod's | test and sums their TotalAmount. The +
 * operators merge two combined rates, or append one rate, by ordering them by start date and
 * rebuilding through that constructor. A value built from a null array is the shared Null, whose
 * total is NaN and whose comparisons all return false.
 */
namespace zenraLix {
	using System;
	using System.Text;
	using System.Collections;

	#region Public Structure CombinedRate
	/// <summary>
	/// CombinedRate - 
	/// </summary>
	[Serializable()]
	public struct CombinedRate {
		#region Private Static Fields
		private static CombinedRate __valNull;
		#endregion
		
		#region Private Fields
		private InventoryRate[] _valInventoryRates;
		private double _dblTotalRate;
		private DatePeriod _valRatePeriod;
		#endregion
		
		#region Constructors
		static CombinedRate() {
			__valNull = new CombinedRate(null);
		}
		
		/// <summary>
		/// Create a CombinedRate object with an array of InventoryRates.
		/// </summary>
		/// <param name="InventoryRates">Array of InventoryRates</param>
		public CombinedRate(params InventoryRate[] InventoryRates) {
			// A null array makes the Null value; an empty array passes the pairwise check and
			// gives a total of 0.
			if (InventoryRates != null) {
				this._valInventoryRates = InventoryRates;
				this._dblTotalRate = 0;
				// Left as DatePeriod.Null here; the RatePeriod getter fills it in from the first
				// and last rates when first read.
				this._valRatePeriod = DatePeriod.Null;
				if (this.ValidInventoryRates(InventoryRates)) {
					foreach (InventoryRate InventoryRateItem in InventoryRates) {
						this._dblTotalRate += InventoryRateItem.TotalAmount;
					}
				} else {
					throw new ArgumentException("Is not a valid list of InventoryRates. Rates must be contiguous.", "InventoryRates");
				}
			} else {
                this._valInventoryRates = null;
				this._dblTotalRate = Double.NaN;
				this._valRatePeriod = DatePeriod.Null;
			}
			return;
		}
		#endregion
		
		#region Public Static Methods
		public static CombinedRate Null { get { return __valNull; } }
		
		public static bool AreContiguous(params CombinedRate[] CombinedRates) {
			bool blnResult = true;
			
			// Checks each neighbour pair in the given order and stops at the first gap; zero or
			// one element gives true.
			for (int I=0; I<CombinedRates.Length-1; I++) {
				if (!(blnResult = blnResult && (CombinedRates[I]|CombinedRates[I+1]))) {
					break;
				}
			}

			return blnResult;
		}
		#endregion
		
		#region Public Static Operators
		public static implicit operator double(CombinedRate operandA) {
			double dblReturn = operandA.TotalRate;
			
			if (operandA.IsNull) {
				throw new NullReferenceException("Can not convert a Null RateElement.");
			}
			
			return dblReturn;
		}
		
		public static explicit operator String(CombinedRate operandA) {
			return operandA.ToString();
		}
		
		public static bool operator ==(CombinedRate operandA, CombinedRate operandB) {
			// Every comparison operator returns false when either side is Null, so with a Null
			// operand == and != are both false. Only TotalRate is compared, so rates over
			// different periods with equal totals are ==.
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.TotalRate == operandB.TotalRate);
		}
		
		public static bool operator !=(CombinedRate operandA, CombinedRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.TotalRate != operandB.TotalRate);
		}

		public static bool operator <(CombinedRate operandA, CombinedRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.TotalRate < operandB.TotalRate);
		}
		
		public static bool operator >(CombinedRate operandA, CombinedRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.TotalRate > operandB.TotalRate);
		}
		
		public static bool operator <=(CombinedRate operandA, CombinedRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.TotalRate <= operandB.TotalRate);
		}
		
		public static bool operator >=(CombinedRate operandA, CombinedRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.TotalRate >= operandB.TotalRate);
		}

		public static CombinedRate operator +(CombinedRate operandA, CombinedRate operandB) {
			// Starting from operandA means a Null operandB leaves operandA as the result.
			CombinedRate crtReturn = operandA;
			
			if ((!operandA.IsNull) && (!operandB.IsNull)) {
				CombinedRate crtEarly, crtLate;
				// Ordering is by start date; with equal start dates operandB counts as earlier,
				// and the contiguity test then fails.
				if (operandA.RatePeriod < operandB.RatePeriod) {
					crtEarly = operandA;
					crtLate = operandB;
				} else {
					crtEarly = operandB;
					crtLate = operandA;
				}
				if (crtEarly|crtLate) {
					// The early rates go first so the merged array stays in date order, and the
					// new constructor checks contiguity again across the whole list. Example:
					// operands over Jan 4–6 and Jan 1–3 give one rate spanning Jan 1–6.
					ArrayList arrInventoryRates = new ArrayList(crtEarly.InventoryRates);
					arrInventoryRates.AddRange(crtLate.InventoryRates);
					crtReturn = new CombinedRate(arrInventoryRates.ToArray(typeof(InventoryRate)) as InventoryRate[]);
				} else {
					throw new System.InvalidOperationException("The combination of two CombinedRate must be contiguous.");
				}
			} else if (operandA.IsNull) {
				crtReturn = operandB;
			}
			
			return crtReturn;
		}
		
		public static CombinedRate operator +(CombinedRate operandA, InventoryRate operandB) {
			// Wraps the single rate as a one-element combined rate and reuses the merge above.
			return operandA + new CombinedRate(operandB);
		}
		
		public static bool operator |(CombinedRate operandA, CombinedRate operandB) {
			return operandA.RatePeriod|operandB.RatePeriod;
		}
		#endregion
		
		#region Public Fields
		/// <summary>
		/// Divides the total by the days in the period, counting both ends, and rounds the
		/// magnitude to cents half away from zero. Example: a total of 250 over Jan 1–3 gives 250 /
		/// 3 * 100 = 8333.33, plus 0.5 truncates to 8333, so 83.33; a total of -250 gives -83.33.
		/// </summary>
		public double DailyRate { get { return Double.IsNaN(this.TotalRate) ? Double.NaN : Math.Sign(this.TotalRate) * (((int)(Math.Abs(this.TotalRate) / (this.RatePeriod.Span.Days + 1) * 100 + 0.5)) / 100.0); } }
		public double TotalRate { get { return this._dblTotalRate; } }
		public InventoryRate[] InventoryRates { get { 
			InventoryRate[] objReturn = null;
				
			// Returns a copy of the array so callers cannot replace the stored elements; IsNull
			// and RatePeriod read through this copy too, allocating on each call.
			if (this._valInventoryRates != null) objReturn = this._valInventoryRates.Clone() as InventoryRate[];

			return objReturn; } }
		public bool IsNull { get { return (this.InventoryRates == null); } }
		public DatePeriod RatePeriod { get {
			DatePeriod objReturn = this._valRatePeriod;
			// Computed on first read from the first rate's FromDate and the last rate's ToDate and
			// then cached, which takes the array to be in date order.
			if ((this.InventoryRates != null) && (this._valRatePeriod.IsNull)) { 
				this._valRatePeriod = new DatePeriod(this.InventoryRates[0].RatePeriod.FromDate, this.InventoryRates[this.InventoryRates.Length-1].RatePeriod.ToDate);
				objReturn = this._valRatePeriod; }
			return objReturn; } }
		#endregion
		
		#region Private Methods
		private bool ValidInventoryRates(InventoryRate[] InventoryRates) {
			bool blnReturn = true;
				
			// DatePeriod's | is order independent, so neighbours pass whether the earlier or the
			// later one comes first.
			for (int I=0; I<InventoryRates.Length-1; I++) {
				if (!(blnReturn = blnReturn && (InventoryRates[I]|InventoryRates[I+1]))) {
					break;
				}
			}
			
			return blnReturn;
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Cast the CombinedRate object to its string representation.
		/// </summary>
		/// <returns>String representation of CombinedRate. ie. "Daily Rate: $x, From: yyyy/mm/dd - To: yyyy/mm/dd\n..."</returns>
		public override String ToString() {
			StringBuilder stbReturn = new StringBuilder();
			
			stbReturn.Append("Daily Rate: ");
			stbReturn.Append(this.DailyRate);
			stbReturn.Append("\n");
			stbReturn.Append("Total Rate: ");
			stbReturn.Append(this.TotalRate);
			stbReturn.Append("\n\n");
			
			// A Null value has no rates, so the empty fallback prints only the two header lines,
			// with NaN for both figures.
			foreach (InventoryRate valRateItem in this.InventoryRates ?? new InventoryRate[0]) {
				stbReturn.Append("Daily Rate: $");
				stbReturn.Append(valRateItem.Amount);
				stbReturn.Append(", From: ");
				stbReturn.Append(valRateItem.RatePeriod.FromDate.ToShortDateString());
				stbReturn.Append(" - To: ");
				stbReturn.Append(valRateItem.RatePeriod.ToDate.ToShortDateString());
				
				if (valRateItem.RateElements.Length > 1) {
					foreach (RateElement valRateElementItem in valRateItem.RateElements) {
						stbReturn.Append("\n   - Daily Rate: $");
						stbReturn.Append(valRateElementItem.Amount);
						stbReturn.Append(", Total Amount: $");
						stbReturn.Append(valRateElementItem.TotalAmount);
						stbReturn.Append(", From: ");
						// StartingDay counts from 1, so an element covers FromDate plus
						// StartingDay-1 through FromDate plus StartingDay+Days-2. Example:
						// FromDate Jan 1, StartingDay 3, Days 2 gives Jan 3 - Jan 4.
						stbReturn.Append(valRateItem.RatePeriod.FromDate.AddDays(valRateElementItem.StartingDay - 1).ToShortDateString());
						stbReturn.Append(" - To: ");
						stbReturn.Append(valRateItem.RatePeriod.FromDate.AddDays(valRateElementItem.StartingDay + valRateElementItem.Days - 2).ToShortDateString());
					}
				}
				stbReturn.Append("\n");
			}
			
			return stbReturn.ToString();
		}

		/// <summary>
		/// Compares the current CombinedRate object with another CombinedRate object.
		/// </summary>
		/// <param name="obj">The CombinedRate object to compare with</param>
		/// <returns>True if both total rates are equal, false otherwise.</returns>
		public override bool Equals(object obj) {
			// Any other type, null included, throws instead of returning false; equality then
			// follows ==, so two Null values are not Equal.
			if (!(obj is CombinedRate)) {
				throw new Exception("Compared object is not a CombinedRate object.");
			}

			return (this == ((CombinedRate) obj));
		}

		/// <summary>
		/// Returns a hashcode based on the total amount of the CombinedRate object.
		/// </summary>
		/// <returns>Hashcode of the current CombinedRate object.</returns>
		public override int GetHashCode() {
			return this.TotalRate.GetHashCode();
		}
		#endregion
	}
	#endregion
}
