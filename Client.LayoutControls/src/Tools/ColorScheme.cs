/*
 * Supplies WPF resource keys for toolbar images, reached through the nested path
 * ColorScheme.Images.MarketAnalysis.ToolBar and its Symbols class. Every getter pairs
 * typeof(ColorScheme) with a string id. The id is "ToolBar" plus the property name, or
 * "ToolBarSymbols" plus the name for members of Symbols. A resource dictionary entry must be
 * declared with the same type and id to be found. The key classes hold no state.
 */
using System.Windows;
using DevExpress.Xpf.Core;

namespace GarsaVik.Client.LayoutControls.Tools
{
    /// <summary>
    /// Images and MarketAnalysis contain nothing but further nested classes, so they only give the
    /// keys their access path, as in x:Static references from XAML.
    /// </summary>
    public static class ColorScheme
    {
        #region Nested Types

        public static class Images
        {
            #region Nested Types

            public static class MarketAnalysis
            {
                #region Nested Types

                /// <summary>
                /// Every key in this class and in Symbols uses typeof(ColorScheme) as its type, not
                /// the nested class it is declared in.
                /// </summary>
                public static class ToolBar
                {
                    #region Properties

                    /// <summary>
                    /// Each access constructs a new key object, so lookups depend on key equality
                    /// rather than on reference identity.
                    /// </summary>
                    public static ComponentResourceKey Ellipse
                    {
                        // ThemedWpfResourceKey is returned as a ComponentResourceKey, so it
                        // derives from that WPF type.
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarEllipse"); }
                    }

                    public static ComponentResourceKey Fibo
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarFibo"); }
                    }

                    public static ComponentResourceKey FiboExt
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarFiboExt"); }
                    }

                    public static ComponentResourceKey FiboFan
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarFiboFan"); }
                    }

                    public static ComponentResourceKey FiboTime
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarFiboTime"); }
                    }

                    /// <summary>
                    /// The id string, not the property name, is what must match the resource.
                    /// Renaming the property breaks code that references it but not the lookup,
                    /// while editing the string breaks the lookup.
                    /// </summary>
                    public static ComponentResourceKey HorizontalLine
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarHorizontalLine"); }
                    }

                    public static ComponentResourceKey Pitchfork
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarPitchfork"); }
                    }

                    public static ComponentResourceKey PolygonLine
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarPolygonLine"); }
                    }

                    public static ComponentResourceKey Ray
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarRay"); }
                    }

                    public static ComponentResourceKey Rectangle
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarRectangle"); }
                    }

                    /// <summary>
                    /// Follows the same rule: property Text maps to id "ToolBarText".
                    /// </summary>
                    public static ComponentResourceKey Text
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarText"); }
                    }

                    public static ComponentResourceKey TrendLine
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarTrendLine"); }
                    }

                    public static ComponentResourceKey Triangle
                    {
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarTriangle"); }
                    }

                    public static ComponentResourceKey VerticalLine
                    {
                        // A new toolbar key added here should keep the "ToolBar" prefix
                        // convention, so its resource id can be predicted from its name.
                        get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarVerticalLine"); }
                    }

                    #endregion

                    /// <summary>
                    /// Nested inside ToolBar after its properties region, so the access path is
                    /// ColorScheme.Images.MarketAnalysis.ToolBar.Symbols.
                    /// </summary>
                    public static class Symbols
                    {
                        #region Properties

                        public static ComponentResourceKey ArrowDown
                        {
                            // Ids in this class add "Symbols" after the toolbar prefix. For
                            // example, ArrowDown maps to "ToolBarSymbolsArrowDown".
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsArrowDown"); }
                        }

                        public static ComponentResourceKey ArrowUp
                        {
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsArrowUp"); }
                        }

                        public static ComponentResourceKey Beer
                        {
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsBeer"); }
                        }

                        /// <summary>
                        /// Bull yields the key (typeof(ColorScheme), "ToolBarSymbolsBull").
                        /// </summary>
                        public static ComponentResourceKey Bull
                        {
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsBull"); }
                        }

                        public static ComponentResourceKey Check
                        {
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsCheck"); }
                        }

                        public static ComponentResourceKey HandDown
                        {
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsHandDown"); }
                        }

                        public static ComponentResourceKey HandUp
                        {
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsHandUp"); }
                        }

                        public static ComponentResourceKey LabelLeft
                        {
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsLabelLeft"); }
                        }

                        public static ComponentResourceKey LabelRight
                        {
                            // LabelRight maps to "ToolBarSymbolsLabelRight". Like every key here,
                            // it is rebuilt on each read.
                            get { return new ThemedWpfResourceKey(typeof(ColorScheme), "ToolBarSymbolsLabelRight"); }
                        }

                        #endregion
                    }
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
