namespace GarsaVik.Common.Contracts.Client.DTO
{
    using System;
    using System.Runtime.Serialization;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Extensions;

    /// <summary>
    /// TradeCondition localization Data Transfer Object.
    /// </summary>
    [DataContract]
    public class TradeConditionLocalizableDTO : IDbEntity, IEditable {

        /// <summary>
        /// Initializes a new instance of the <see cref="TradeConditionLocalizableDTO" /> class.
        /// </summary>
        public TradeConditionLocalizableDTO() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TradeConditionLocalizableDTO" /> class.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        public TradeConditionLocalizableDTO(byte[] timestamp) {
            // Timestamp has a private setter, so this constructor is the only way outside code can
            // set it, and the parameterless constructor leaves it null. DataContractSerializer
            // sets it on deserialization without running either constructor. No other member of
            // this class changes it.
            Timestamp = timestamp;
        }

        /// <summary>
        /// Gets or sets the id of the entity.
        /// </summary>
        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; private set; }

        /// <summary>
        /// Gets or sets the culture ID.
        /// </summary>
        /// <value>
        /// The culture ID.
        /// </value>
        [DataMember]
        public int CultureID { get; set; }
        
        /// <summary>
        /// Gets or sets the trade condition ID.
        /// </summary>
        /// <value>
        /// The trade condition ID.
        /// </value>
        [DataMember]
        public Guid TradeConditionID { get; set; }
    }
}
