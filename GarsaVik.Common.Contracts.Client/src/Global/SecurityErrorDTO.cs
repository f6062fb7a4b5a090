/*
 * Data contracts that carry a reason text for security failures, with an access subtype that
 * changes only its ToString prefix.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Global
{
    [DataContract]
    public class SecurityError
    {
        private string _reason;

        public SecurityError(string message)
        {
            Reason = message;
        }

        [DataMember]
        public string Reason
        {
            get { return _reason; }
            // The private setter fixes the reason at construction, while the serializer still
            // fills it through the data member.
            private set { _reason = value; }
        }

        public override string ToString()
        {
            return string.Format("Security error. Reason: {0}", Reason);
        }
    }

    [DataContract]
    public class AccessError : SecurityError
    {
        public AccessError(string message)
            : base(message)
        {
        }

        /// <summary>
        /// For example, new AccessError("denied").ToString() gives "Access error. Reason: denied".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Access error. Reason: {0}", Reason);
        }
    }
}
