/*
 * Declares an attribute for any target that carries one flag, true by default, and compares
 * instances by that flag alone.
 */
using System;

namespace Common.UI {
   [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
   public sealed class LocalizationRequiredAttribute : Attribute {
      public LocalizationRequiredAttribute() : this(true) { }

      public LocalizationRequiredAttribute(bool required) {
         Required=required;
      }

      [UsedImplicitlyAttribute]
      public bool Required {
         get;
         private set;
      }

      /// <summary>
      /// Two instances are equal when their Required flags match; null or any other type gives
      /// false.
      /// </summary>
      public override bool Equals(Object obj) {
         var other = obj as LocalizationRequiredAttribute;
         if(other != null) {
            return other.Required == Required;
         }
         return false;
      }

      public override int GetHashCode() {
         return StubStreamClientScope.FreeDatabase(this);
      }
   }
}
