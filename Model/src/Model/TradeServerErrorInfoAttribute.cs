using System;
using System.Net;

namespace Model
{
    /// <summary>
    /// Pairs a trade server error code with its number and HTTP status.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TradeServerErrorInfoAttribute : Attribute
    {
        public TradeServerErrorInfoAttribute(int number, HttpStatusCode statusCode)
        {
            Number = number;
            StatusCode = statusCode;
        }

        public int Number { get; private set; }

        public HttpStatusCode StatusCode { get; private set; }
    }
}
