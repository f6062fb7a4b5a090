/*
 * Declares a marker attribute with no data for classes, structs and interfaces, applied at most
 * once per target and inherited by derived types.
 */
using System;

namespace Common.UI {
   [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
   public sealed class CannotApplyEqualityOperatorAttribute : Attribute {
      public CannotApplyEqualityOperatorAttribute() { }
   }
}
