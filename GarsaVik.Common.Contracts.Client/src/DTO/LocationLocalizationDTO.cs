/*
 * Localizes a location by pairing a location identifier and a display name. The culture and
 * timestamp come from BaseLocalizableDTO, and both constructors pass straight through to it.
 */
using GarsaVik.Common.Contracts.Client.Global;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    [DataContract]
    [DebuggerDisplay("{Name} ID:'{ID}' LocationID:'{LocationID}'")]
    [KnownType(typeof(BaseLocalizableDTO))]
    public class LocationLocalizationDTO : BaseLocalizableDTO
    {
        private Guid _locationID;
        private string _name;

        public LocationLocalizationDTO() : base() { }

        /// <summary>
        /// The timestamp is handed to the base constructor; this class stores no copy of its own.
        /// </summary>
        public LocationLocalizationDTO(Byte[] timestamp) : base (timestamp) { }

        [DataMember]
        public Guid LocationID {
            get { return _locationID; }
            set { _locationID = value; }
        }

        [DataMember]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Builds a one-line summary from the location, the inherited culture, the name and the
        /// inherited timestamp, in that order.
        /// </summary>
        public override string ToString()
        {
            return String.Format("LocationID: {0}, CultureID: {1}, Name: {2}, Timestamp: {3}", 
                LocationID, 
                CultureID, 
                Name,
                Timestamp);
        }
    }
}
