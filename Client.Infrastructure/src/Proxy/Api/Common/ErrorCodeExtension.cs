using System;
using System.Net;
using System.Reflection;

namespace Proxy.Api.Common
{
    /// <summary>
    /// Contains ErrorCode extensions
    /// </summary>
    public static class ErrorCodeExtension
    {
        private static readonly Type _typeOfErrorCode = typeof(ErrorCode);

        /// <summary>
        /// Gets error message from the code.
        /// </summary>
        /// <param name="code">Given code.</param>
        /// <returns>Error message that related to the error code.</returns>
        public static string GetErrorMessage(this ErrorCode code)
        {
            var message = GetErrorSummary(code).Description;
            return message;
        }

        /// <summary>
        /// Gets the http status code from given error code.
        /// </summary>
        /// <param name="code">The error code from which the http status code is gettin.</param>
        /// <returns>Http status code.</returns>
        public static HttpStatusCode GetHttpStatusCode(this ErrorCode code)
        {
            var statusCode = GetErrorSummary(code).HttpStatusCode;
            return statusCode;
        }

        /// <summary>
        /// Gets error summary.
        /// </summary>
        /// <param name="code">Given code.</param>
        /// <returns>Short error description.</returns>
        public static ErrorSummary GetErrorSummary(this ErrorCode code)
        {
            // code.ToString() must name a declared ErrorCode member. An undefined numeric value or
            // a combined value finds no member, and indexing the empty array throws.
            var memInfo = _typeOfErrorCode.GetMember(code.ToString());
            // Only attributes declared directly on the enum field are read. A member without
            // ErrorSummary gives an empty array, and the next line throws.
            var attributes = memInfo[0].GetCustomAttributes(typeof(ErrorSummary), false);
            var errorSummary = ((ErrorSummary)attributes[0]);
            return errorSummary;
        }
    }
}
