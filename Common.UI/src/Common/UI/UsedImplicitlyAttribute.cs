using System;

namespace Common.UI {
   /// <summary>
   /// Marks a member as used although no code names it (set by reflection or binding).
   /// </summary>
   [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
   public sealed class UsedImplicitlyAttribute : Attribute {
      public UsedImplicitlyAttribute() { }
   }
}
