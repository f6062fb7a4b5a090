using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Common
{
    /// <summary>
    /// Represents rest exception
    /// </summary>
    public sealed class RestProxyException : Exception
    {
        /// <summary>
        /// Defaults to the ErrorCode value 0 until it is set.
        /// </summary>
        private ErrorCode _errorCode;
        private string _errorMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestProxyException"/> class.
        /// </summary>
        public RestProxyException()
        {
        }

        /// <summary>
        /// Gets or sets ErrorCode.
        /// </summary>
        public ErrorCode ErrorCode
        {
            get
            {
                ErrorCode code = this._errorCode;
                return code;
            }

            set 
            {
                this._errorCode = value;
            }
        }

        /// <summary>
        /// Gets or sets ErrorMessage.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                string message = this._errorMessage;
                return message;
            }

            set { this._errorMessage = value; }
        }

        /// <summary>
        /// Represents exception as data contract
        /// </summary>
        /// <returns>Data contract for rest exception.</returns>
        public Error GetDataContract()
        {
            // Only the error code reaches the contract. ErrorMessage is not copied, so it is not
            // sent.
            var error = new Error { ErrorCode = this.ErrorCode };
            var errorContract = error;
            return errorContract;
        }
    }

    /// <summary>
    /// Represents Exception as data contract.
    /// </summary>
    [DataContract]
    public sealed class Error
    {
        /// <summary>
        /// Contains error code as int
        /// </summary>
        [DataMember(Name = "Error code", Order = 1)]
        private int _errorCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class.
        /// </summary>
        public Error()
        {
        }

        /// <summary>
        /// Gets or sets ErrorCode of the exception.
        /// </summary>
        public ErrorCode ErrorCode
        {
            get 
            {
                // The cast accepts any int, so a code the enum does not define comes back as an
                // undefined ErrorCode value. GetErrorSummary would throw on such a value.
                var code = (ErrorCode)this._errorCode;
                return code;
            }

            set 
            {
                this._errorCode = (int)value;
            }
        }
    }
}
