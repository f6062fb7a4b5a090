/*
 * Carries a traded instrument between services as a data contract. The instrument has an ID, a
 * six-character definition, a price scale, a category, currency links, quotes and a default
 * localization. The constructor checks the ID and price scale, and the Definition setter checks
 * length. Equality and hashing use only ID, Definition, PriceScale, DefaultLocalization and
 * OrderNumber. Two instances that differ only in quotes, category, currencies, lot size or
 * timestamp therefore compare equal.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    [DataContract]
    [DebuggerDisplay( "{ToString()}" )]
    public class InstrumentDTO : IDbEntity, IEditable
    {
        private string _definition;
        private Guid _categoryID;

        #region Constructors

        /// <summary>
        /// Runs none of the checks, so ID stays Guid.Empty and Definition stays null until set.
        /// </summary>
        public InstrumentDTO()
        {
        }

        /// <summary>
        /// The categoryID default, new Guid(), is Guid.Empty. An empty id throws
        /// ArgumentOutOfRangeException, and a zero or negative priceScale throws ArgumentException.
        /// The definition is validated by the Definition setter.
        /// </summary>
        public InstrumentDTO( Guid id, string definition, int priceScale, Guid categoryID = new Guid() )
        {
            if ( id == Guid.Empty )
                throw new ArgumentOutOfRangeException( "id" );

            if ( priceScale <= 0 )
                throw new ArgumentException( "priceScale" );

            ID = id;
            Definition = definition;
            PriceScale = priceScale;
            CategoryID = categoryID;
        }

        #endregion

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public string Definition
        {
            get { return _definition; }

            set
            {
                // The early return comes before validation, so assigning null while the field is
                // still null succeeds silently.
                if ( _definition == value )
                    return;

                if ( String.IsNullOrEmpty( value ) )
                    throw new ArgumentNullException( "value" );

                // Only exactly six characters pass: "ABCDEF" is accepted, "ABC" throws.
                if ( value.Length != 6 )
                    throw new ArgumentException( "definition" );

                _definition = value;
            }
        }

        [DataMember]
        public Guid CategoryID
        {
            get { return _categoryID; }
            set
            {
                if ( _categoryID == value )
                    return;

                _categoryID = value;
            }
        }

        [DataMember]
        public int PriceScale { get; set; }

        [DataMember]
        public Guid MarginCurrencyID { get; set; }

        [DataMember]
        public Guid ProfitCurrencyID { get; set; }

        [DataMember]
        public int LotSize { get; set; }

        [DataMember]
        public decimal Bid { get; set; }

        [DataMember]
        public decimal Ask { get; set; }

        [DataMember]
        public DateTime LastUpdate { get; set; }

        [DataMember]
        public int TickReceiveTimeout { get; set; }

        [DataMember]
        public int OrderNumber { get; set; }

        [DataMember]
        public EditableInstrumentLocalizationDTO DefaultLocalization { get; set; }

        public override string ToString()
        {
            return string.Format( "ID: {0}, Definition: {1}, PriceScale: {2}, Description: {3}, OrderNumber: {4}", ID, Definition, PriceScale, this.DefaultLocalization == null ? "" : this.DefaultLocalization.Description, OrderNumber );
        }

        public override bool Equals( object obj )
        {
            if ( ReferenceEquals( null, obj ) )
                return false;
            if ( ReferenceEquals( this, obj ) )
                return true;
            // Requires the exact runtime type, so an instance of a subclass never equals an
            // InstrumentDTO.
            return obj.GetType() == typeof ( InstrumentDTO ) && Equals( ( InstrumentDTO ) obj );
        }

        /// <summary>
        /// Callers must pass a non-null argument; the public Equals checks for null before calling
        /// this.
        /// </summary>
        private bool Equals( InstrumentDTO other )
        {
            if ( ReferenceEquals( this, other ) )
                return true;
            // The two-argument Equals calls here resolve to the static object.Equals, which treats
            // two nulls as equal.
            return other.ID.Equals( ID ) && Equals( other.Definition, Definition ) && other.PriceScale == PriceScale && Equals( this.DefaultLocalization, other.DefaultLocalization ) && other.OrderNumber == OrderNumber;
        }

        public override int GetHashCode()
        {
            // Overflow from the 397 multiplications wraps instead of throwing.
            unchecked
            {
                int result = ID.GetHashCode();
                result = ( result * 397 ) ^ ( Definition != null ? Definition.GetHashCode() : 0 );
                result = ( result * 397 ) ^ ( DefaultLocalization != null ? DefaultLocalization.GetHashCode() : 0 );
                result = ( result * 397 ) ^ PriceScale;
                result = ( result * 397 ) ^ OrderNumber;
                return result;
            }
        }

        /// <summary>
        /// Nothing in this class assigns Timestamp, so it is only filled by deserialization. It is
        /// also left out of equality.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; private set; }
    }
}
