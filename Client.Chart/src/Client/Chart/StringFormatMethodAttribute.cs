/*
 * Declares an attribute for constructors and methods that names the parameter holding a format
 * string. The name is passed to its single constructor and cannot be changed afterwards.
 */
using System;

namespace Client.Chart
{
    [AttributeUsage(
        AttributeTargets.Constructor | AttributeTargets.Method,
        AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        public StringFormatMethodAttribute(string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// Gets the name of the format parameter.
        /// </summary>
        [UsedImplicitlyAttribute]
        public string FormatParameterName { get; private set; }
    }
}
