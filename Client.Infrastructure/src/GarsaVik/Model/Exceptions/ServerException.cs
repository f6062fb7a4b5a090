using System;

namespace GarsaVik.Model.Exceptions
{
    /// <summary>
    /// A call to a server failed; the code tells why.
    /// </summary>
    public sealed class ServerException : Exception
    {
        public ServerException(string message, ServerErrorCode errorCode, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public ServerErrorCode ErrorCode { get; private set; }
    }

    public static class ServerExceptionExtensions
    {
        /// <summary>
        /// The exception as a server error, or null when it is none.
        /// </summary>
        public static ServerException ToServerException(this Exception exception)
        {
            return global::Client.Infrastructure.TreeNodeLoaderTreeNodeEditor.FreeComponent(exception);
        }
    }
}
