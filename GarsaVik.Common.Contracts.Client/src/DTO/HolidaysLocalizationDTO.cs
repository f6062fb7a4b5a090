namespace GarsaVik.Common.Contracts.Client.DTO
{
    using System;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Extensions;

    /// <summary>
    /// Holidays localization Data Transfer Object.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{Name}")]
    public class HolidaysLocalizationDTO : IDbEntity, IEditable {

        /// <summary>
        /// Initializes a new instance of the <see cref="HolidaysLocalizationDTO" /> class.
        /// </summary>
        public HolidaysLocalizationDTO() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="HolidaysLocalizationDTO" /> class.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        public HolidaysLocalizationDTO(byte[] timestamp) {
            // Timestamp has a private setter, so this constructor is the only way outside code can
            // set it, and the parameterless constructor leaves it null. DataContractSerializer
            // fills it on deserialization without running either constructor.
            Timestamp = timestamp;
        }

        /// <summary>
        /// Gets or sets the id of the entity.
        /// </summary>
        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the holiday ID.
        /// </summary>
        /// <value>
        /// The holiday ID.
        /// </value>
        [DataMember]
        public Guid HolidayID { get; set; }

        /// <summary>
        /// Gets or sets the culture ID.
        /// </summary>
        /// <value>
        /// The culture ID.
        /// </value>
        [DataMember]
        public int CultureID { get; set; }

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
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString() {
            // Timestamp is a byte array, so it prints as its type name rather than its bytes. A
            // null Name or Timestamp prints as empty text.
            return string.Format("HolidayID: {0}, CultureID: {1}, Name: {2}, Timestamp: {3}",
                HolidayID, CultureID, Name, Timestamp);
        }
    }
}
