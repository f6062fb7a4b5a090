using System;

namespace Common.Tools
{
    /// <summary>
    /// Raised when a backed version mismatch is   found on a system 
    /// </summary>
    public sealed class ViewServiceClientScope : ApplicationException
    {
        /// <summary>
        /// Basic constructor
        /// </summary>
        public ViewServiceClientScope(string versionList)
            : base(versionList)
        { }

        /// <summary>
        /// Basic constructor
        /// </summary>
        public ViewServiceClientScope(string versionList, Exception previousOutput)
            : base(versionList, previousOutput)
        { }
    }
}
