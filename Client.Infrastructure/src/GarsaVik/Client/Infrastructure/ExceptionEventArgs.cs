/*
 * Event data holding an exception and, through the second constructor, an optional message.
 */
using System;

namespace GarsaVik.Client.Infrastructure
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// With the single-argument constructor, Message stays null.
        /// </summary>
        public ExceptionEventArgs(string message, Exception exception) : this(exception)
        {
            Message = message;
        }

        public Exception Exception { get; private set; }
        public string Message { get; private set; }
    }
}
