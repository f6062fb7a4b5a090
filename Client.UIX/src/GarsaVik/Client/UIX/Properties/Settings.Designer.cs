using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace GarsaVik.Client.UIX.Properties
{
   [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
   internal sealed class Settings : ApplicationSettingsBase
   {
      #region Fields

      private static Settings defaultInstance = (Settings) Synchronized(new Settings());
      #endregion

      #region Constructors

      public Settings()
      {
      }
      #endregion

      #region Properties

      public static Settings Default
      {
         get
         {
            return defaultInstance;
         }
      }

      [DefaultSettingValue("False")]
      [DebuggerNonUserCode]
      [UserScopedSetting]
      public bool IsRestarting
      {
         get
         {
            return (bool)this["IsRestarting"];
         }
         set
         {
            this["IsRestarting"] = value;
         }
      }
      #endregion
   }
}
