namespace GarsaVik.Common.Contracts.Client.DTO
{
    using System;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using GarsaVik.Common.Contracts.Client.Errors;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Extensions;
    
    /// <summary>
    /// Order Data Transfer Object.
    /// </summary>
    [DebuggerDisplay("{ToString()}")]
    [KnownType(typeof(PendingOrderDTO))]
    [DataContract(IsReference = true)]
    public class OrderDTO : IDbEntity, IEditable {

        /// <summary>
        /// Gets or sets the id of the order.
        /// </summary>
        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the position id of the order.
        /// </summary>
        [DataMember]
        public Guid PositionID { get; set; }

        /// <summary>
        /// Gets or sets the order creation datetime.
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the order position lots .
        /// </summary>
        [DataMember]
        public decimal Lots { get; set; }

        /// <summary>
        /// Gets or sets the order position price.
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the order position execution price.
        /// </summary>
        [DataMember]
        public decimal ExecutionPrice { get; set; }

        /// <summary>
        /// Gets or sets the Order position comment.
        /// </summary>
        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the Order state.
        /// </summary>
        [DataMember]
        public OrderState State { get; set; }

        /// <summary>
        /// Gets or sets the Type of the Order item.
        /// </summary>
        [DataMember]
        public OrderType OrderType { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        /// <value>The error code.</value>
        [DataMember]
        public TradingErrorCode? ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the reject reason.
        /// </summary>
        /// <value>The reject reason.</value>
        [DataMember]
        public string RejectReason { get; set; }

        /// <summary>
        /// Gets or sets the Timestamp auto generated on any change of the entity.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the order executed time.
        /// </summary>
        [DataMember]
        public DateTime Executed { get; set; }

        /// <summary>
        /// Gets or sets the deviation.
        /// </summary>
        /// <value>The Deviation.</value>
        [DataMember]
        public int Deviation { get; set; }

        /// <summary>
        /// Gets or sets the comission.
        /// </summary>
        /// <value>The comission.</value>
        [DataMember]
        public decimal Comission { get; set; }

        /// <summary>
        /// Gets or sets the trade results.
        /// </summary>
        /// <value>
        /// The trade results.
        /// </value>
        [DataMember]
        public TradeResultDTO[] TradeResults { get; set; }

        /// <summary>
        /// Gets or sets the name of the instrument.
        /// </summary>
        /// <value>The name of the instrument.</value>
        [DataMember]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the number of the position this order belongs to.
        /// </summary>
        /// <value>The number of the position this order belongs to.</value>
        [DataMember]
        public int PositionNumber { get; set; }

        /// <summary>
        /// Gets or sets the account number this order belongs to.
        /// </summary>
        /// <value>
        /// The account number this order belongs to.
        /// </value>
        [DataMember]
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the id of the session which helped user to open this position.
        /// </summary>
        /// <value>
        /// The id of the session which helped user to open this position.
        /// </value>
        [DataMember]
        public Guid? SessionAdvisor { get; set; }

        /// <summary>
        /// Gets or sets the secure string.
        /// </summary>
        /// <value>
        /// The secure string.
        /// </value>
        [DataMember]
        public string SecureString { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString() {
            // The DebuggerDisplay attribute uses this text. Timestamp prints as its array type
            // name, not its bytes.
            return string.Format("ID: {0}, PositionID: {1}, Created: {2}, Lots: {3}, Price: {4}, ExecutionPrice: {5}, Comment: {6}, State: {7}, Type: {8}, Timestamp: {9}",
                ID, PositionID, Created, Lots, Price, ExecutionPrice, Comment, State, OrderType, Timestamp);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj) {
            // A null argument is never equal.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Only an object whose runtime type is exactly OrderDTO can match here. An instance of
            // any derived type is never equal through this override, even with identical fields.
            return obj.GetType() == typeof (OrderDTO) && Equals((OrderDTO) obj);
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other order.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equals to current, <c>false</c> otherwise.
        /// </returns>
        public bool Equals(OrderDTO other) {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Only these eleven fields count. Orders that differ only in ErrorCode, RejectReason,
            // Timestamp, Executed, Deviation, Comission, TradeResults, InstrumentName,
            // PositionNumber or AccountNumber are equal. Keep this list in step with GetHashCode.
            // Decimals compare by value, so 1.0 and 1.00 lots match. Strings compare ordinally,
            // and two nulls match.
            return other.ID.Equals(ID) && other.PositionID.Equals(PositionID) && other.Created.Equals(Created) && other.Lots == Lots && other.Price == Price && other.ExecutionPrice == ExecutionPrice && Equals(other.Comment, Comment) && Equals(other.State, State) && Equals(other.OrderType, OrderType) && Equals(other.SessionAdvisor, SessionAdvisor) && Equals(other.SecureString, SecureString) ;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode() {
            // Hashes exactly the fields Equals compares, folding each in as result * 397 XOR next
            // hash. Unchecked lets the multiply wrap instead of throwing when overflow checking is
            // on. For field hashes 1 then 2, the step gives 397 ^ 2 = 399. Every field is
            // settable, so changing one while the order is in a hash set or is a dictionary key
            // leaves it under the old hash.
            unchecked {
                int result = ID.GetHashCode();
                result = (result * 397) ^ PositionID.GetHashCode();
                result = (result * 397) ^ Created.GetHashCode();
                result = (result * 397) ^ Lots.GetHashCode();
                result = (result * 397) ^ Price.GetHashCode();
                result = (result * 397) ^ ExecutionPrice.GetHashCode();
                // A null Comment adds 0, consistent with Equals treating two null comments as
                // equal.
                result = (result * 397) ^ (Comment != null ? Comment.GetHashCode() : 0);
                result = (result * 397) ^ State.GetHashCode();
                result = (result * 397) ^ OrderType.GetHashCode();
                // A null SessionAdvisor adds 0; otherwise the Guid value itself is hashed.
                result = (result * 397) ^ (SessionAdvisor != null ? ((Guid)SessionAdvisor).GetHashCode() : 0);
                result = (result * 397) ^ (SecureString != null ? SecureString.GetHashCode() : 0);
                return result;
            }
        }
    }
}
