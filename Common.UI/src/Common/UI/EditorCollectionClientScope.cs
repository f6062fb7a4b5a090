using System;

namespace Common.UI {
   /// <summary>
   /// Equality compares only Required. The parameterless constructor sets Required to true.
   /// </summary>
   [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
   public sealed class EditorCollectionClientScope : Attribute {
      public EditorCollectionClientScope() : this(true) { }

      public EditorCollectionClientScope(bool required) {
         Required=required;
      }

      [UsedImplicitlyAttribute]
      public bool Required {
         get;
         private set;
      }

      public override bool Equals(Object obj) {
         var other = obj as EditorCollectionClientScope;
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
