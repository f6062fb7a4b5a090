/*
 * Declares a method attribute with an optional parameter name, one per method and inherited. The
 * parameterless constructor leaves ParameterName null.
 */
using System;

namespace Common.UI {
   [global::System.AttributeUsage(
      global::System.AttributeTargets.Method,
      AllowMultiple = false,
      Inherited = true)]
   public sealed class NotifyPropertyChangedInvocator : global::System.Attribute {
      public NotifyPropertyChangedInvocator() { }

      public NotifyPropertyChangedInvocator(string parameterName) {
         ParameterName=parameterName;
      }

      [UsedImplicitlyAttribute]
      public string ParameterName {
         get;
         private set;
      }
   }
}
