using System;

namespace GarsaVik.Client.DataLayer
{
    /// <summary>
    /// A write to a local database failed and was rolled back.
    /// </summary>
    [Serializable]
    public class ClientDbException : Exception
    {
        public ClientDbException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
