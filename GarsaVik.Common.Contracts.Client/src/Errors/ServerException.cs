/*
 * Server-side exception base that stamps each instance with a fresh Guid when it is constructed,
 * which ID then returns unchanged; ExceptionWithDetail adds a typed detail object passed in
 * alongside the message and the optional inner exception.
 */
namespace GarsaVik.Common.Contracts.Client.Errors
{
    using System;

    public class ServerException : Exception
    {
        private readonly Guid _id = Guid.NewGuid();

        public ServerException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }

        public Guid ID
        {
            get
            {
                return _id;
            }
        }
    }

    public class ExceptionWithDetail<TDetail> : ServerException
    {
        public ExceptionWithDetail(TDetail detail, string message, Exception innerException = null)
            : base(message, innerException)
        {
            this.Detail = detail;
        }

        public TDetail Detail { get; private set; }
    }
}
