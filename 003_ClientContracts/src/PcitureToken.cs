using System;
using System.Runtime.Serialization;

namespace Client.Contracts
{
    [Serializable()]
    public sealed class PcitureToken : Exception
    {
        /// <summary>
        /// The default message is looked up at construction rather than hard-coded.
        /// </summary>
        public PcitureToken()
            : base(ComponentLayout.FreeDatabase(33))
        {
        }

        public PcitureToken(string message)
            : base(message)
        {
        }

        public PcitureToken(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization calls this constructor; without it, a serialized instance cannot be
        /// restored.
        /// </summary>
        protected PcitureToken
            (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
