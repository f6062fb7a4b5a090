/*
 * Exposes a one-element array holding the string-table entry at offset 119.
 */
namespace Common.UI {
   public static class NetworkEditorClientScope {
      public static readonly string[] versionList={ControlOptionsClientScope.FreeDatabase(119)};
   }
}
