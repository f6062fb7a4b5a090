/*
 * Builds the right-click menu for a chart drawing tool, holding a single delete entry.
 * GetToolsContextMenu asks GetToolImageAndText for the tool's icon and the entry's text, then
 * wraps the caller's removal action as the entry's command. GetToolImageAndText maps the ToolType
 * to a toolbar image resource key and the matching localized toolbar tooltip. It looks the image
 * up in the application resources and prefixes the tooltip with the localized delete word. Both
 * styles are read once from the application resources, so every menu built here shares them.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ResourcesLocalization = GarsaVik.Client.ViewModel.ResourcesLocalization;
using Images = GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar;
using GarsaVik.Model.Programming.Chart;
using Common.UI;
using Symbols = GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar.Symbols;
using System.Windows;

namespace Client.Chart
{
    internal static class ToolsContextMenuFactory
    {
        /// <summary>
        /// Set during type initialization, so Application.Current must already exist and hold its
        /// resources when this class is first used. The as-cast leaves the style null if the key is
        /// missing or is not a Style.
        /// </summary>
        private static readonly Style contextMenuStyle = Application.Current.Resources["ToolsContextMenuStyle"] as Style;
        private static readonly Style menuItemStyle = Application.Current.Resources["ToolsMenuItemStyle"] as Style;
        /// <summary>
        /// Fixed width given to every delete entry, so menus for tools with long and short names
        /// line up the same.
        /// </summary>
        private static readonly int menuItemWidth = 160;
        /// <summary>
        /// Returns a new menu on each call, and the caller owns it. The only entry runs
        /// removeToolAction through a DelegateCommand; removing the tool is left entirely to the
        /// caller's action.
        /// </summary>
        public static ContextMenu GetToolsContextMenu(System.Action removeToolAction, ToolType toolType)
        {
            ContextMenu contextMenu;
            var menu = new ContextMenu();
            menu.Style = contextMenuStyle;
            contextMenu = menu;

            BitmapImage toolImage = null;
            string deleteText = null;

            // Both outputs are filled on every path. The image may be null, while the text always
            // starts with the delete word.
            GetToolImageAndText(toolType, out toolImage, out deleteText);
            var deleteItem = new MenuItem();
            deleteItem.Header = deleteText;
            deleteItem.Command = new DelegateCommand(removeToolAction, null);
            deleteItem.Style = menuItemStyle;
            deleteItem.Width = menuItemWidth;
            // A null toolImage leaves the icon empty, but the entry is still shown and still
            // works.
            var icon = new System.Windows.Controls.Image();
            icon.Source = toolImage;
            // Uniform scales the icon to fit the menu's icon slot while keeping its aspect ratio.
            icon.Stretch = Stretch.Uniform;
            deleteItem.Icon = icon;

            contextMenu.Items.Add(deleteItem);
            return contextMenu;
        }

        /// <summary>
        /// Two outputs come from one switch so the icon and the text always describe the same tool.
        /// </summary>
        private static void GetToolImageAndText(ToolType toolType, out BitmapImage toolImage, out string deleteText)
        {
            System.Windows.ComponentResourceKey imageKey = null;
            string toolTip = null;

            // Each case pairs an image key from the toolbar Images or Symbols set with the
            // toolbar's tooltip string for that tool. There is no default case, so a ToolType not
            // listed leaves both the key and the tooltip null.
            switch (toolType)
            {
                case ToolType.Text:
                    imageKey = Images.Text;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonText_ToolTip;
                    break;
                case ToolType.AndrewsPitchfork:
                    imageKey = Images.Pitchfork;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonPitchfork_ToolTip;
                    break;
                case ToolType.ArrowDown:
                    imageKey = Symbols.ArrowDown;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_ArrowDown_ToolTip;
                    break;
                case ToolType.ArrowUp:
                    imageKey = Symbols.ArrowUp;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_ArrowUp_ToolTip;
                    break;
                case ToolType.Bull:
                    imageKey = Symbols.Bull;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_Bull_ToolTip;
                    break;
                case ToolType.Bear:
                    imageKey = Symbols.Beer;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_Bear_ToolTip;
                    break;
                case ToolType.Check:
                    imageKey = Symbols.Check;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_Check_ToolTip;
                    break;
                case ToolType.Ellipse:
                    imageKey = Images.Ellipse;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonEllipse_ToolTip;
                    break;
                case ToolType.Fibo:
                    imageKey = Images.Fibo;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonFibo_ToolTip;
                    break;
                case ToolType.FiboExtension:
                    imageKey = Images.FiboExt;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonFiboExt_ToolTip;
                    break;
                case ToolType.FiboFan:
                    imageKey = Images.FiboFan;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonFiboFan_ToolTip;
                    break;
                case ToolType.FiboTimezone:
                    imageKey = Images.FiboTime;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonFiboTime_ToolTip;
                    break;
                case ToolType.HandDown:
                    imageKey = Symbols.HandDown;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_HandDown_ToolTip;
                    break;
                case ToolType.HandUp:
                    imageKey = Symbols.HandUp;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_HandUp_ToolTip;
                    break;
                case ToolType.HorizontalLine:
                    imageKey = Images.HorizontalLine;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonHorizontalLine_ToolTip;
                    break;
                case ToolType.LabelLeft:
                    imageKey = Symbols.LabelLeft;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_LabelLeft_ToolTip;
                    break;
                case ToolType.LabelRight:
                    imageKey = Symbols.LabelRight;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_Symbol_LabelRight_ToolTip;
                    break;
                case ToolType.PolyLine:
                    imageKey = Images.PolygonLine;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonPolygonLine_ToolTip;
                    break;
                case ToolType.Rectangle:
                    imageKey = Images.Rectangle;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonRectangle_ToolTip;
                    break;
                case ToolType.TrendLine:
                    imageKey = Images.TrendLine;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonTrendLine_ToolTip;
                    break;
                case ToolType.TrendLineRay:
                    imageKey = Images.Ray;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonRay_ToolTip;
                    break;
                case ToolType.Triangle:
                    imageKey = Images.Triangle;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonTriangle_ToolTip;
                    break;
                case ToolType.VerticalLine:
                    imageKey = Images.VerticalLine;
                    toolTip = ResourcesLocalization.Resources.ToolsToolBarControl_ButtonVerticalLine_ToolTip;
                    break;
            }

            // The lookup is skipped when no case matched, so the resource indexer is never given a
            // null key.
            var imageResource = imageKey != null ? Application.Current.Resources[imageKey] : null;
            // A resource found under the key is cast to DrawingImage and converted with ToImage
            // into the BitmapImage the menu icon uses. A resource of any other type makes the cast
            // throw.
            toolImage = imageResource == null ? null : ((DrawingImage)imageResource).ToImage();
            // For TrendLine the text is the delete word, a space, then the trend-line tooltip. For
            // an unlisted tool the null tooltip formats as empty, so the text is the delete word
            // followed by a trailing space.
            deleteText = string.Format("{0} {1}", ResourcesLocalization.Resources.Dialog_Btn_Delete, toolTip);
        }
    }
}
