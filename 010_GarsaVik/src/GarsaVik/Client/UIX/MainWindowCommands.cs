using System.Windows.Input;

using global::Client.Chart;
using global::Client.Components;

namespace GarsaVik.Client.UIX
{
    /// <summary>
    /// The keyboard commands that the main window binds: the shared instances (with their keys) of
    /// 002's main, testing and find-window commands and of 001's chart commands, so that a key and
    /// every other source of the same command reach the one handler of the main window.
    /// </summary>
    internal static class MainWindowCommands
    {
        public static RoutedUICommand Help { get { return MainCommands.HelpCommand; } }

        public static RoutedUICommand OpenOrder { get { return MainCommands.OpenOrder; } }

        public static RoutedUICommand StartPauseTesting { get { return TestingControlBarCommand.StartPauseTesting; } }

        public static RoutedUICommand OpenFindWindow { get { return FindWindowCommand.OpenFindWindowCommand; } }

        public static RoutedUICommand ZoomIn { get { return MenuItemScope.ZoomIn; } }

        public static RoutedUICommand ZoomOut { get { return MenuItemScope.ZoomOut; } }

        public static RoutedUICommand AskBid { get { return MenuItemScope.AskBid; } }

        public static RoutedUICommand Print { get { return MenuItemScope.Print; } }

        public static RoutedUICommand SaveChart { get { return MenuItemScope.Save; } }

        public static RoutedUICommand DeleteTool { get { return MenuItemScope.DeleteTool; } }

        public static RoutedUICommand ShowDays { get { return MenuItemScope.ShowDays; } }

        public static RoutedUICommand ShowVolumes { get { return MenuItemScope.ShowVolumes; } }

        public static RoutedUICommand GridStyleChange { get { return MenuItemScope.GridStyleChange; } }

        public static RoutedUICommand ScrollToEnd { get { return MenuItemScope.ScrollToEnd; } }

        public static RoutedUICommand UndoTool { get { return MenuItemScope.UndoTool; } }

        public static RoutedUICommand RedoTool { get { return MenuItemScope.RedoTool; } }

        public static RoutedUICommand ScrollBarBack { get { return MenuItemScope.ScrollBarBack; } }

        public static RoutedUICommand ScrollBarForward { get { return MenuItemScope.ScrollBarForward; } }

        public static RoutedUICommand ScrollScreenBack { get { return MenuItemScope.ScrollScreenBack; } }

        public static RoutedUICommand ScrollScreenForward { get { return MenuItemScope.ScrollScreenForward; } }
    }
}
