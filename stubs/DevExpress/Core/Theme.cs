// Stand-in for the DevExpress WPF theme class (DevExpress.Xpf.Core.Theme), written from its callers.
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// A named theme; a registered theme can be looked up by its name.
    /// </summary>
    public class Theme
    {
        private static readonly Dictionary<string, Theme> RegisteredThemes = new Dictionary<string, Theme>();

        public Theme(string name, string fullName, string category, Uri smallGlyph, Uri largeGlyph)
        {
            Name = name;
        }

        public string Name { get; }
        public string AssemblyName { get; set; }

        /// <summary>
        /// Registers the theme under its name; a later theme of the same name replaces it.
        /// </summary>
        public static void RegisterTheme(Theme theme)
        {
            lock (RegisteredThemes)
            {
                RegisteredThemes[theme.Name] = theme;
            }
        }
    }
}
