/*
 * Holds shared static values: a DevExpress theme name, its assembly file name and a minimum grid
 * width of 60.
 */
using DevExpress.Xpf.Grid;

namespace Client.Components
{
    public static class DialogList
    {

        public static readonly string DxTheme = "DevExpress.Xpf.Themes.DXStyle.v13.2";
        public static readonly string DxThemeAssemblyName = "DevExpress.Xpf.Themes.DXStyle.v13.2.dll";

        public static readonly double DxGridMinWidth = 60.0;
    }
}
