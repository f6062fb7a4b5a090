using System;

namespace Common.Tools
{
    /// <summary>
    /// Raised when a backed version mismatch is   found on a system 
    /// </summary>
    public sealed class TerminalEndpointNotFoundException : ApplicationException
    {
        /// <summary>
        /// Basic constructor
        /// </summary>
        public TerminalEndpointNotFoundException(string message)
            : base(message)
        { }

        /// <summary>
        /// Basic constructor
        /// </summary>
        public TerminalEndpointNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
