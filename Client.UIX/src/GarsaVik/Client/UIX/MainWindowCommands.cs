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

        public static RoutedUICommand ZoomIn { get { return ChartCommands.ZoomIn; } }

        public static RoutedUICommand ZoomOut { get { return ChartCommands.ZoomOut; } }

        public static RoutedUICommand AskBid { get { return ChartCommands.AskBid; } }

        public static RoutedUICommand Print { get { return ChartCommands.Print; } }

        public static RoutedUICommand SaveChart { get { return ChartCommands.Save; } }

        public static RoutedUICommand DeleteTool { get { return ChartCommands.DeleteTool; } }

        public static RoutedUICommand ShowDays { get { return ChartCommands.ShowDays; } }

        public static RoutedUICommand ShowVolumes { get { return ChartCommands.ShowVolumes; } }

        public static RoutedUICommand GridStyleChange { get { return ChartCommands.GridStyleChange; } }

        public static RoutedUICommand ScrollToEnd { get { return ChartCommands.ScrollToEnd; } }

        public static RoutedUICommand UndoTool { get { return ChartCommands.UndoTool; } }

        public static RoutedUICommand RedoTool { get { return ChartCommands.RedoTool; } }

        public static RoutedUICommand ScrollBarBack { get { return ChartCommands.ScrollBarBack; } }

        public static RoutedUICommand ScrollBarForward { get { return ChartCommands.ScrollBarForward; } }

        public static RoutedUICommand ScrollScreenBack { get { return ChartCommands.ScrollScreenBack; } }

        public static RoutedUICommand ScrollScreenForward { get { return ChartCommands.ScrollScreenForward; } }
    }
}
