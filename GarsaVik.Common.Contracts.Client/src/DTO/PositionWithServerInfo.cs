using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    /// <summary>
    /// Contract of wrapper for position and information about server.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(PositionDTO))]
    [KnownType(typeof(ClosedPositionDTO))]
    public class PositionWithServerInfo
    {
        /// <summary>
        /// Serialized through the properties, so these fields stay out of the contract.
        /// </summary>
        private string _serverInfo;
        private PositionDTO _position;

        /// <summary>
        /// Constructor of PositionWithServerInfo.
        /// </summary>
        /// <param name="serverInfo">Server info.</param>
        /// <param name="position">Position DTO.</param>
        public PositionWithServerInfo(string serverInfo, PositionDTO position)
        {
            // Either argument may be null; nothing here checks them.
            Position = position;
            ServerInfo = serverInfo;
        }

        /// <summary>
        /// DataMember of ServerInfo.
        /// </summary>
        [DataMember]
        public string ServerInfo
        {
            get { return _serverInfo; }

            // Private setter keeps the value fixed after construction while still letting the
            // serializer fill it in.
            private set
            {
                _serverInfo = value;
            }
        }

        /// <summary>
        /// DataMember of Position.
        /// </summary>
        [DataMember]
        public PositionDTO Position
        {
            // Declared as PositionDTO, but the KnownType attributes let a ClosedPositionDTO
            // instance cross the wire as well.
            get { return _position; }

            private set
            {
                _position = value;
            }
        }
    }
}
