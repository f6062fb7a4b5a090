/*
 * Declares a marker attribute with no data for methods, properties, fields, parameters and
 * delegates, applied at most once per target and inherited.
 */
using System;

namespace Common.UI {
   [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
   public sealed class ComponentLayoutClientScope : Attribute {
      public ComponentLayoutClientScope() { }
   }
}
