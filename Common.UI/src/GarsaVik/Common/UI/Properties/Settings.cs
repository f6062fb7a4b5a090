namespace GarsaVik.Common.UI.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings) global::Common.UI.PluginTypeClientScope.FreeDatabase(new Settings());

        /// <summary>
        /// 设置构造函数
        /// </summary>
        public Settings()
        {
        }

        /// <summary>
        /// 默认实例
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
