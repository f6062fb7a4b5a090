/*
 * Carries a caught exception in its own Exception property, leaving InnerException null and
 * Message default.
 */
using System;

namespace GarsaVik.Client.Infrastructure.Errors
{
    [Serializable]
    public sealed class CreateProxyException : Exception
    {
        public CreateProxyException(Exception e)
        {
            Exception = e;
        }

        public Exception Exception { get; private set; }
    }
}
