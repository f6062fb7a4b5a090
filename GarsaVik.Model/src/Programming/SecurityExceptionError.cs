using System;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// A security exception thrown by a user program, kept for the host to show.
    /// </summary>
    [Serializable]
    public class SecurityExceptionError : EventArgs
    {
        public SecurityExceptionError(string errorMessage, string stackTrace, bool isTradeSystem, string typeName)
        {
            ErrorMessage = errorMessage;
            StackTrace = stackTrace;
            IsTradeSystem = isTradeSystem;
            TypeName = typeName;
        }

        public string ErrorMessage { get; private set; }

        public string StackTrace { get; private set; }

        public bool IsTradeSystem { get; private set; }

        public string TypeName { get; private set; }
    }
}
