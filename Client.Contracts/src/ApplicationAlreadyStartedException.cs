/*
 * Declares a sealed, serializable exception that carries a message and an optional inner
 * exception, using the standard set of constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Client.Contracts
{
    [Serializable()]
    public sealed class ApplicationAlreadyStartedException : Exception
    {
        /// <summary>
        /// The parameterless form takes its message from ComponentLayout.FreeDatabase(33) instead
        /// of a literal string.
        /// </summary>
        public ApplicationAlreadyStartedException()
            : base(ComponentLayout.FreeDatabase(33))
        {
        }

        public ApplicationAlreadyStartedException(string message)
            : base(message)
        {
        }

        public ApplicationAlreadyStartedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Lets the base Exception rebuild its state from SerializationInfo during deserialization.
        /// </summary>
        protected ApplicationAlreadyStartedException
            (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
