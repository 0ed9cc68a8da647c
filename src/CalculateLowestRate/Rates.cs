/*
 * Maps an XML rate document to objects for XmlSerializer. A root element carries a date range and
 * repeated rate elements. Each rate carries its own date range and id plus an ordered mix of
 * ratePart elements and plain amount values. The two CollectionBase subclasses give the serializer
 * typed Add methods and indexers so it can fill the lists while reading.
 */
namespace CalculateLowestRate
{
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace="http://localhost/myChamberDev/Rates.xsd")]
    [XmlRootAttribute(Namespace="http://localhost/myChamberDev/Rates.xsd", IsNullable=false)]
    public class rates
    {
        private rateCollection _rate;
        private System.DateTime _fromDate;
        private System.DateTime _toDate;

        /// <summary>
        /// With XmlElement rather than XmlArray, each rate is written as a repeated rate child
        /// directly under the root element, with no wrapping list element around them.
        /// </summary>
        [XmlElementAttribute("rate")]
        public rateCollection rate
        {
            get
            {
                return this._rate;
            }
            set
            {
                this._rate = value;
            }
        }
        
        /// <summary>
        /// The date data type writes and reads only the calendar day, so any time of day on these
        /// DateTime values is dropped on a round trip; the same holds for the rate's two dates.
        /// </summary>
        [XmlAttributeAttribute(DataType="date")]
        public System.DateTime FromDate
        {
            get
            {
                return this._fromDate;
            }
            set
            {
                this._fromDate = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="date")]
        public System.DateTime ToDate
        {
            get
            {
                return this._toDate;
            }
            set
            {
                this._toDate = value;
            }
        }
    }

    [XmlTypeAttribute(Namespace="http://localhost/myChamberDev/Rates.xsd")]
    public class rate
    {
        private ObjectCollection _items;
        private System.DateTime _fromDate;
        private System.DateTime _toDate;
        private int _rateId;
		
        /// <summary>
        /// Items keeps ratePart and amount children in one list in document order. The serializer
        /// names each item by its runtime type, so a ratePart is written as ratePart and a double
        /// as amount, and an item of any other type cannot be serialized.
        /// </summary>
        [XmlElementAttribute("ratePart", typeof(ratePart))]
        [XmlElementAttribute("amount", typeof(double))]
        public ObjectCollection Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="date")]
        public System.DateTime FromDate
        {
            get
            {
                return this._fromDate;
            }
            set
            {
                this._fromDate = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="date")]
        public System.DateTime ToDate
        {
            get
            {
                return this._toDate;
            }
            set
            {
                this._toDate = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="int")]
        public int RateId
        {
            get
            {
                return this._rateId;
            }
            set
            {
                this._rateId = value;
            }
        }
    }

    [XmlTypeAttribute(Namespace="http://localhost/myChamberDev/Rates.xsd")]
    public class ratePart
    {
        /// <summary>
        /// All three values are attributes of the ratePart element; the uint fields make a negative
        /// starting day or day count fail when the document is read.
        /// </summary>
        private uint _startingDay;
        private uint _days;
        private double _amount;
        
        [XmlAttributeAttribute]
        public uint startingDay
        {
            get
            {
                return this._startingDay;
            }
            set
            {
                this._startingDay = value;
            }
        }
        
        [XmlAttributeAttribute]
        public uint days
        {
            get
            {
                return this._days;
            }
            set
            {
                this._days = value;
            }
        }
        
        [XmlAttributeAttribute]
        public double amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
            }
        }
    }

    /// <summary>
    /// Typed wrapper over CollectionBase's InnerList: Add returns the new item's index, and the
    /// getter casts the stored object back to rate.
    /// </summary>
    public class rateCollection : System.Collections.CollectionBase
    {
        public rate this[int idx]
        {
            get
            {
                return (rate)InnerList[idx];
            }
            set
            {
                InnerList[idx] = value;
            }
        }

        public int Add(rate value)
        {
            return InnerList.Add(value);
        }
    }

    /// <summary>
    /// Holds a rate's mixed items as plain objects, so whoever reads them has to test each one for
    /// ratePart or double.
    /// </summary>
    public class ObjectCollection : System.Collections.CollectionBase
    {
        public object this[int idx]
        {
            get
            {
                return InnerList[idx];
            }
            set
            {
                InnerList[idx] = value;
            }
        }

        public int Add(object value)
        {
            return InnerList.Add(value);
        }
    }
}
