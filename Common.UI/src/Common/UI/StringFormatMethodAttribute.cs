/*
 * Declares an attribute for constructors and methods that records the name of the parameter
 * holding a format string. It applies once per target, is inherited and has a private setter.
 */
using System;

namespace Common.UI {
   [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
   public sealed class StringFormatMethodAttribute : Attribute {
      public StringFormatMethodAttribute(string formatParameterName) {
         FormatParameterName=formatParameterName;
      }

      [UsedImplicitlyAttribute]
      public string FormatParameterName {
         get;
         private set;
      }
   }
}
