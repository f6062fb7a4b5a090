/*
 * Supplies resource keys for the market-analysis toolbar images. Each key is a
 * ComponentResourceKey built from the ColorScheme type and a dotted id string. The nested static
 * classes follow the segments of that id, so ColorScheme.Images.MarketAnalysis.ToolBar.Fibo pairs
 * with the id ending in ToolBar.Fibo, and the Symbols class adds one more segment. XAML and code
 * use these keys to look up images that a theme resource dictionary declares under the same type
 * and id. The class holds no state and defines no resources itself.
 */
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class ColorScheme
    {
        #region Images

        /// <summary>
        /// Its one nested class is MarketAnalysis, and every id beneath it starts with
        /// Theme.Common.Images.
        /// </summary>
        public static class Images
        {
            #region MarketAnalysis

            /// <summary>
            /// Holds only the ToolBar group of keys.
            /// </summary>
            public static class MarketAnalysis
            {
                #region ToolBar
                /// <summary>
                /// Keys for the drawing tools on the toolbar. In every property here the id ends
                /// with the property's own name, but nothing enforces that match. A new tool needs
                /// a property here and a resource registered under the identical id in the theme
                /// dictionary.
                /// </summary>
                public static class ToolBar
                {
                    /// <summary>
                    /// Each getter creates a new key object on every call. ComponentResourceKey
                    /// compares by type and id, so separate instances still find the same resource.
                    /// </summary>
                    public static ComponentResourceKey Ellipse
                    {
                        get
                        {
                            // typeof(ColorScheme) is the type half of the key. A theme dictionary
                            // must declare its resource with this same outer type, not the nested
                            // class, or the lookup does not match.
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Ellipse");
                        }
                    }
                    /// <summary>
                    /// Fibo, FiboExt, FiboFan and FiboTime are four separate ids, and each needs
                    /// its own resource.
                    /// </summary>
                    public static ComponentResourceKey Fibo
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Fibo");
                        }
                    }
                    public static ComponentResourceKey FiboExt
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.FiboExt");
                        }
                    }
                    public static ComponentResourceKey FiboFan
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.FiboFan");
                        }
                    }
                    public static ComponentResourceKey FiboTime
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.FiboTime");
                        }
                    }
                    /// <summary>
                    /// Keys are matched by exact id, so a typo in one of these strings leaves
                    /// lookups for that key finding nothing.
                    /// </summary>
                    public static ComponentResourceKey HorizontalLine
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.HorizontalLine");
                        }
                    }
                    public static ComponentResourceKey Pitchfork
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Pitchfork");
                        }
                    }
                    public static ComponentResourceKey PolygonLine
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.PolygonLine");
                        }
                    }
                    public static ComponentResourceKey Ray
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Ray");
                        }
                    }
                    public static ComponentResourceKey Rectangle
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Rectangle");
                        }
                    }
                    public static ComponentResourceKey Text
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Text");
                        }
                    }
                    public static ComponentResourceKey TrendLine
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.TrendLine");
                        }
                    }
                    public static ComponentResourceKey Triangle
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Triangle");
                        }
                    }
                    public static ComponentResourceKey VerticalLine
                    {
                        get
                        {
                            return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.VerticalLine");
                        }
                    }
                    /// <summary>
                    /// Keys for the symbol shapes. Their ids carry an extra Symbols segment after
                    /// ToolBar, so a resource declared without that segment will not match.
                    /// </summary>
                    public static class Symbols
                    {
                        /// <summary>
                        /// ArrowDown/ArrowUp, HandDown/HandUp and LabelLeft/LabelRight come in
                        /// pairs, and each member of a pair has its own id and resource.
                        /// </summary>
                        public static ComponentResourceKey ArrowDown
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.ArrowDown");
                            }
                        }
                        public static ComponentResourceKey ArrowUp
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.ArrowUp");
                            }
                        }
                        public static ComponentResourceKey Beer
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.Beer");
                            }
                        }
                        public static ComponentResourceKey Bull
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.Bull");
                            }
                        }
                        public static ComponentResourceKey Check
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.Check");
                            }
                        }
                        public static ComponentResourceKey HandDown
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.HandDown");
                            }
                        }
                        public static ComponentResourceKey HandUp
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.HandUp");
                            }
                        }
                        public static ComponentResourceKey LabelLeft
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.LabelLeft");
                            }
                        }
                        public static ComponentResourceKey LabelRight
                        {
                            get
                            {
                                return new ComponentResourceKey(typeof(ColorScheme), "Theme.Common.Images.MarketAnalysis.ToolBar.Symbols.LabelRight");
                            }
                        }
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
