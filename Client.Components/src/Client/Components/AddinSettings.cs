namespace Client.Components
{
    internal sealed class AddinSettings
    {
        /// <summary>
        /// This static holds null until some code assigns it, and any caller may overwrite it.
        /// </summary>
        internal static string Text;

        // The names the panes read it under.
        internal static string versionList { get { return Text; } }
        internal static string ID { get { return Text; } }
        internal static string ModuleName { get { return Text; } }
        internal static string MiscSettings { get { return Text; } }
        internal static string StaticGuid { get { return Text; } }
        internal static string AddinName { get { return Text; } }

        /// <summary>
        /// A testing report pane's title: the module name before the given title.
        /// </summary>
        internal static string GetApplicationName(string title)
        {
            return ModuleName.AddTitlePrefix(title);
        }
    }

    internal static class AddinSettingsTitles
    {
        internal static string AddTitlePrefix(this string moduleName, string title)
        {
            return string.Concat(moduleName, title);
        }
    }
}
