namespace zenraLix {
	using System;
	using System.Collections;

	#region Public Structure InventoryRate
	[Serializable()]
	public struct InventoryRate {
		#region Private Static Fields
		/// <summary>
		/// Null has no rate elements and a NaN total. A default(InventoryRate) is also IsNull, but
		/// has a total of 0 and an InvRate of 0 rather than 1.
		/// </summary>
		private static InventoryRate __valNull;
		#endregion
		#region Private Fields
		private RateElement[] _valRateElements;
		private double _dblTotalAmount;
		private DatePeriod _valRatePeriod;
        private int _rateId;
        private int _derivedrateId;
		private int _invRate;
		#endregion
		
		#region Constructors
		static InventoryRate() {
            // The empty element array sends the constructor into its Null branch.
            __valNull = new InventoryRate(DatePeriod.Null, 0, new RateElement[0]);
		}
		
		/// <summary>
		/// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
		/// </summary>
		/// <param name="RatePeriod">A DatePeriod from date to date.</param>
        /// <param name="rateId">RateId value from database.</param>
		/// <param name="RateElements">Array of RateElements.  Element must for DatePeriod.</param>
        public InventoryRate(DatePeriod RatePeriod, int rateId, params RateElement[] RateElements) {
            // A null RateElements array throws NullReferenceException at the Length check.
            // Non-empty elements must also pass RateElement.ValidForDatePeriod for this period.
            if ((RateElements.Length != 0) && (RateElement.ValidForDatePeriod(RatePeriod, RateElements))) {
				this._valRatePeriod = RatePeriod;
				this._valRateElements = RateElements;
				this._dblTotalAmount = 0;
				foreach (RateElement RateElementItem in RateElements) {
					// Adds each element's per-day Amount times its Days. Example: 100 for 3 days
					// plus 120 for 2 days gives 540.
					this._dblTotalAmount += RateElementItem.Amount * RateElementItem.Days;
				}
            } else if (RateElements.Length != 0) {
				throw new ArgumentException("Invalid definition of RateElements for this RatePeriod.", "RateElements");
            }
            else {
                // An empty array leaves the Null state, but the rateId passed in is still kept.
                this._valRatePeriod = DatePeriod.Null;
                this._valRateElements = null;
                this._dblTotalAmount = Double.NaN;
			}
            // Set on every path. InvRate defaults to 1.
            this._rateId = rateId;
            this._derivedrateId = 0;
            this._invRate = 1;
            this.RateOverrideIdV1 = 0;
		}
		
		/// <summary>
		/// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
		/// </summary>
		/// <param name="FromDate">Starting date of rate period.</param>
		/// <param name="ToDate">Ending date of rate period.</param>
		/// <param name="RateElements">Array of RateElements.  Element must for DatePeriod.</param>
		public InventoryRate(DateTime FromDate, DateTime ToDate, params RateElement[] RateElements) : this(new DatePeriod(FromDate, ToDate), 0, RateElements) {
		}

        /// <summary>
        /// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
        /// </summary>
        /// <param name="FromDate">Starting date of rate period.</param>
        /// <param name="ToDate">Ending date of rate period.</param>
        /// <param name="RateElements">Array of RateElements.  Element must for DatePeriod.</param>
        public InventoryRate(DateTime FromDate, DateTime ToDate, int rateId, params RateElement[] RateElements) : this(new DatePeriod(FromDate, ToDate), rateId, RateElements) {
        }

        /// <summary>
        /// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
        /// </summary>
        /// <param name="FromDate">Starting date of rate period.</param>
        /// <param name="ToDate">Ending date of rate period.</param>
        /// <param name="RateElements">Array of RateElements.  Element must for DatePeriod.</param>
        public InventoryRate(DateTime FromDate, DateTime ToDate, int rateId, int derivedrateId, int invRate, params RateElement[] RateElements)
            : this(new DatePeriod(FromDate, ToDate), rateId, RateElements) {
            // Must come after the chained constructor, which resets these fields to 0 and 1.
            this._derivedrateId = derivedrateId;
            this._invRate = invRate;
        }
		
		/// <summary>
		/// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
		/// </summary>
		/// <param name="FromDate">Starting date of rate period represented as a String.</param>
		/// <param name="ToDate">Ending date of rate period represented as a String.</param>
		/// <param name="RateElements">Array of RateElements.  Element must for DatePeriod.</param>
		public InventoryRate(String FromDate, String ToDate, RateElement[] RateElements) : this(new DatePeriod(FromDate, ToDate), 0, RateElements) {
		}
		
		/// <summary>
		/// Overides any rates provided in the RateElement constructor!!!!!
		/// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
		/// </summary>
		/// <param name="RatePeriod">Rate Period of rate period represented as a DatePeriod.</param>
        /// <param name="rateId">RateId value from database.</param>
		/// <param name="Amounts">Array of doubles, each double representing a rate per day for the corresponding DatePeriod day</param>
        public InventoryRate(DatePeriod RatePeriod, int rateId, params double[] Amounts) {
			// Either one amount, applied to every day, or exactly one amount per day (Span.Days +
			// 1). An empty array always throws, since every period has at least one day.
			if (Amounts.Length == 1 || Amounts.Length == RatePeriod.Span.Days + 1) {
				this._valRatePeriod = RatePeriod;
				this._dblTotalAmount = 0;
				if (Amounts.Length == 1) {
					// A single element starting on day 1 and covering the whole period.
					this._valRateElements = new RateElement[] { new RateElement(Amounts[0], 1, (uint)(RatePeriod.Span.Days + 1)) };
					this._dblTotalAmount += Amounts[0] * this._valRateElements[0].Days;
				} else {
					ArrayList arrRateElements = new ArrayList();
					uint I = 1;
					uint J = 0;
					// NaN marks that no run has started yet. Because NaN is unequal to every
					// amount, the first amount always opens a run.
					Double curAmnt = Double.NaN;
					foreach (double Amount in Amounts) {
						if (curAmnt != Amount) {
							if (!Double.IsNaN(curAmnt)) {
								arrRateElements.Add(new RateElement(curAmnt, I, J));
                                this._dblTotalAmount += curAmnt * J;
								I += J;
								J = 1;
								curAmnt = Amount;
							} else {
								J++;
								curAmnt = Amount;
							}
						} else {
							J++;
						}
					}
					// Do last record.
					arrRateElements.Add(new RateElement(curAmnt, I, J));
                    // Counts the run added just above. The loop only closes a run when a different
                    // amount appears, so the final run is added here.
                    this._dblTotalAmount += curAmnt * J;
                    this._valRateElements = arrRateElements.ToArray(typeof(RateElement)) as RateElement[];
				}
            } else {
				throw new ArgumentException("Must provide one or N number of Amounts. N being the number of days in the Rate Period.", "Amounts");
			}
            this._rateId = rateId;
            this._derivedrateId = 0;
            this._invRate = 1;
            
            this.RateOverrideIdV1 = 0;
		}

        /// <summary>
        /// Overides any rates provided in the RateElement constructor!!!!!
        /// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
        /// </summary>
        /// <param name="RatePeriod">Rate Period of rate period represented as a DatePeriod.</param>
        /// <param name="Amounts">Array of doubles, each double representing a rate per day for the corresponding DatePeriod day</param>
        public InventoryRate(DatePeriod RatePeriod, params double[] Amounts) {
            // Same as the rateId overload, but RateId is always 0.
            if (Amounts.Length == 1 || Amounts.Length == RatePeriod.Span.Days + 1) {
                this._valRatePeriod = RatePeriod;
                this._dblTotalAmount = 0;
                if (Amounts.Length == 1) {
                    this._valRateElements = new RateElement[] { new RateElement(Amounts[0], 1, (uint)(RatePeriod.Span.Days + 1)) };
                    this._dblTotalAmount += Amounts[0] * this._valRateElements[0].Days;
                }
                else {
                    ArrayList arrRateElements = new ArrayList();
                    uint I = 1;
                    uint J = 0;
                    Double curAmnt = Double.NaN;
                    foreach (double Amount in Amounts) {
                        if (curAmnt != Amount) {
                            if (!Double.IsNaN(curAmnt)) {
                                arrRateElements.Add(new RateElement(curAmnt, I, J));
                                this._dblTotalAmount += curAmnt * J;
                                I += J;
                                J = 1;
                                curAmnt = Amount;
                            }
                            else {
                                J++;
                                curAmnt = Amount;
                            }
                        }
                        else {
                            J++;
                        }
                    }
                    // Do last record.
                    arrRateElements.Add(new RateElement(curAmnt, I, J));
                    this._dblTotalAmount += curAmnt * J;
                    this._valRateElements = arrRateElements.ToArray(typeof(RateElement)) as RateElement[];
                }
            }
            else {
                throw new ArgumentException("Must provide one or N number of Amounts. N being the number of days in the Rate Period.", "Amounts");
            }
            this._rateId = 0;
            this._derivedrateId = 0;
            this._invRate = 1;

            this.RateOverrideIdV1 = 0;
        }
		
		/// <summary>
		/// Overides any rates provided in the RateElement constructor!!!!!
		/// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
		/// </summary>
		/// <param name="FromDate">Starting date of rate period.</param>
		/// <param name="ToDate">Ending date of rate period.</param>
		/// <param name="Amounts">Array of doubles, each double representing a rate per day for the corresponding DatePeriod day</param>
		public InventoryRate(DateTime FromDate, DateTime ToDate, params double[] Amounts) : this(new DatePeriod(FromDate, ToDate), Amounts) {
		}
		
		/// <summary>
		/// Overides any rates provided in the RateElement constructor!!!!!
		/// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
		/// </summary>
		/// <param name="FromDate">Starting date of rate period represented as a String.</param>
		/// <param name="ToDate">Ending date of rate period represented as a String.</param>
		/// <param name="Amounts">Array of doubles, each double representing a rate per day for the corresponding DatePeriod day</param>
		public InventoryRate(String FromDate, String ToDate, params double[] Amounts) : this(new DatePeriod(FromDate, ToDate), Amounts) {
		}
        /// <summary>
        /// Overides any rates provided in the RateElement constructor!!!!!
        /// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
        /// </summary>
        /// <param name="FromDate">Starting date of rate period.</param>
        /// <param name="ToDate">Ending date of rate period.</param>
        /// <param name="Amounts">Array of doubles, each double representing a rate per day for the corresponding DatePeriod day</param>
        public InventoryRate(DateTime FromDate, DateTime ToDate, int rateId, int derivedrateId, int invRate, params double[] Amounts)
            : this(new DatePeriod(FromDate, ToDate), rateId, Amounts) {
            // Must come after the chained constructor, which sets these fields to 0 and 1.
            this._derivedrateId = derivedrateId;
            this._invRate = invRate;
        }
        /// <summary>
        /// Overides any rates provided in the RateElement constructor!!!!!
        /// Create an InventoryRate object with a DatePeriod.  Daily Rates are defined using the RateElements argument.
        /// </summary>
        /// <param name="FromDate">Starting date of rate period.</param>
        /// <param name="ToDate">Ending date of rate period.</param>
        /// <param name="Amounts">Array of doubles, each double representing a rate per day for the corresponding DatePeriod day</param>
        public InventoryRate(DateTime FromDate, DateTime ToDate, int rateId, params double[] Amounts) : this(new DatePeriod(FromDate, ToDate), rateId, Amounts) {
        }
        #endregion

        #region Public Static Methods
		public static InventoryRate Null { get { return __valNull; } }
		
		public static bool AreContiguous(params InventoryRate[] InventoryRates) {
			// Returns true for zero or one rate. A Null rate breaks adjacency.
			bool blnResult = true;

            for (int I = 0; I < InventoryRates.Length - 1; I++) {
                if (!(blnResult = blnResult && (InventoryRates[I] | InventoryRates[I + 1]))) {
					break;
				}
			}
			
			return blnResult;
		}
		#endregion
		
		#region Public Static Operators
		/// <summary>
		/// Yields the rounded daily Amount, not the total. Throws for a Null instance.
		/// </summary>
		public static implicit operator double(InventoryRate operandA) {
			double dblReturn = operandA.Amount;
			
			if (operandA.IsNull) {
				throw new NullReferenceException("Can not convert a Null RateElement.");
			}
			
			return dblReturn;
		}

		/// <summary>
		/// Compares only the rounded daily Amount, not periods or ids, and has no Null check. A
		/// Null rate has a NaN Amount, so it equals nothing, itself included, and != is true.
		/// </summary>
		public static bool operator ==(InventoryRate operandA, InventoryRate operandB) {
			return (operandA.Amount == operandB.Amount);
		}
		
		public static bool operator !=(InventoryRate operandA, InventoryRate operandB) {
			return (operandA.Amount != operandB.Amount);
		}
		
		public static bool operator <(InventoryRate operandA, InventoryRate operandB) {
			// Returns false whenever either operand is Null.
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.Amount < operandB.Amount);
		}
		
		public static bool operator >(InventoryRate operandA, InventoryRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.Amount > operandB.Amount);
		}
		
		public static bool operator <=(InventoryRate operandA, InventoryRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.Amount <= operandB.Amount);
		}
		
		public static bool operator >=(InventoryRate operandA, InventoryRate operandB) {
			return (!operandA.IsNull) && (!operandB.IsNull) &&
				(operandA.Amount >= operandB.Amount);
		}
		
		public static bool operator |(InventoryRate operandA, InventoryRate operandB) {
			// Both rates must be non-Null and their periods adjacent.
			return ((!operandA.IsNull) && (!operandB.IsNull)) &&
				(operandA.RatePeriod|operandB.RatePeriod);
		}
		#endregion
		
		#region Public Fields
		public RateElement[] RateElements { get { return this._valRateElements; } }
		public RateElement this[int Index] {
			get {
				RateElement reReturn = RateElement.Null;
                // Valid indexes run from 0 to RateElements.Length - 1.
                if (Index >= 0 && Index < this._valRateElements.Length) {
					reReturn = this.RateElements[Index];
				} else {
					throw new ArgumentOutOfRangeException("Index", Index, "The Index value must be a value from 0 to N - 1. N being the number of rate elements defined in the DatePeriod.");
				}
				return reReturn;
			}
		}
		/// <summary>
		/// Average per day over the inclusive day count, rounded half away from zero to cents.
		/// Example: a total of 100 over 3 days gives 33.33, and 660 over 6 days gives 110.
		/// </summary>
		public double Amount { get { return Double.IsNaN(this._dblTotalAmount) ? Double.NaN : Math.Sign(this._dblTotalAmount) * ((int)(Math.Abs(this._dblTotalAmount) / (this.RatePeriod.Span.Days + 1) * 100 + 0.5))/100.0; } }
		public bool IsNull { get { return (this.RateElements == null); } }
		public double TotalAmount { get { return this._dblTotalAmount; } }
        public int RateId { get { return this._rateId; } }
        public int DerivedRateId { get { return this._derivedrateId; } }
        public int InvRate { get { return this._invRate; } }
		public DatePeriod RatePeriod { get { return this._valRatePeriod; } }
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Compares the current InventoryRate object with another InventoryRate object.
		/// </summary>
		/// <param name="obj">The InventoryRate object to compare with</param>
		/// <returns>True if both amounts are equal, false otherwise.</returns>
		public override bool Equals(object obj) {
			// Throws for any other type, including null, instead of returning false.
			if (!(obj is InventoryRate)) {
				throw new Exception("Compared object is not a Rate object.");
			}

			return (this == ((InventoryRate) obj));
		}
			
		/// <summary>
		/// Returns a hashcode based on the Amount of the InventoryRate object.
		/// </summary>
		/// <returns>Hashcode of the current InventoryRate object.</returns>
		public override int GetHashCode() {
			// Built from Amount, matching what == compares.
			return this.Amount.GetHashCode();
		}

        /// <summary>
        /// Every constructor sets this to 0. It takes no part in equality or hashing.
        /// </summary>
        public int RateOverrideIdV1 { get;set; }
		#endregion
	}
	#endregion
}
