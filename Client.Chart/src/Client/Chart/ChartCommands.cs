/*
 * Defines the chart's routed commands (zoom, print, save, tool editing, display options, scrolling
 * and help) as shared singletons. The static constructor builds every command before any member is
 * first used. Each command gets a caption from the localized Resources class, ChartCommands as its
 * owner type, and its key gestures. The public properties only return these instances, so input
 * bindings, buttons or menus and the command handlers all refer to the same objects.
 */
#region using

using GarsaVik.Client.Chart;
using GarsaVik.Client.Chart.ResourcesLocalization;
using System.Windows.Input;

#endregion

namespace Client.Chart
{
    public sealed class ChartCommands
    {
        #region Constructors (1) 

        /// <summary>
        /// Runs once, before the first access to any ChartCommands member. Each command passes the
        /// same Resources string as both its display text and its name, so the Name follows the UI
        /// culture of that moment rather than being a fixed identifier. The strings are read only
        /// here, so changing the culture later does not change these captions.
        /// </summary>
        static ChartCommands()
        {
            // OemPlus is the plus key on the main keyboard and Add is the numeric keypad plus, so
            // either key raises ZoomIn.
            _zoomIn = new RoutedUICommand(Resources.TimeScaleUp_Caption, Resources.TimeScaleUp_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.OemPlus),
                 new KeyGesture(Key.Add)
            });

            // Zoom out uses the same pairing: OemMinus on the main keyboard and Subtract on the
            // keypad.
            _zoomOut = new RoutedUICommand(Resources.TimeScaleDown_Caption, Resources.TimeScaleDown_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.OemMinus),
                 new KeyGesture(Key.Subtract)
            });

            _print = new RoutedUICommand(Resources.PrintCommand_Caption, Resources.PrintCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.P, ModifierKeys.Control)
            });

            _save = new RoutedUICommand(Resources.SaveChartPictureCommand_Caption, Resources.SaveChartPictureCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.S, ModifierKeys.Control)
            });

            _delTool = new RoutedUICommand(Resources.DelToolCommand_Caption,Resources.DelToolCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.Delete)
            });

            // ShowDays takes its caption from the ShowClosedTradesCommand_Caption resource and is
            // raised by Ctrl+D.
            _showDays = new RoutedUICommand(Resources.ShowClosedTradesCommand_Caption, Resources.ShowClosedTradesCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.D, ModifierKeys.Control)
            });

            _showVolumes = new RoutedUICommand(Resources.ShowVolumes_Caption, Resources.ShowVolumes_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.L, ModifierKeys.Control)
            });

            _gridStyleChange = new RoutedUICommand(Resources.GridLineStyleCommand_Caption, Resources.GridLineStyleCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.G, ModifierKeys.Control)
            });

            _scrollToEnd = new RoutedUICommand(Resources.ChangeSelectedBarToLastbarCommand_Caption, Resources.ChangeSelectedBarToLastbarCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.End)
            });

            // Undo and redo for tool actions sit on the standard Ctrl+Z and Ctrl+Y pair.
            _undoTool = new RoutedUICommand(Resources.ToolActionCancelationCommand_Caption, Resources.ToolActionCancelationCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.Z, ModifierKeys.Control)
            });

            _redoTool = new RoutedUICommand(Resources.ToolActionRetryCommand_Caption, Resources.ToolActionRetryCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.Y, ModifierKeys.Control)
            });

            // Left and Right move by a single bar; the Page Up and Page Down commands below move
            // by a whole screen.
            _scrollBarBack = new RoutedUICommand(Resources.MoveOneBarBackwardsCommand_Caption, Resources.MoveOneBarBackwardsCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.Left)
            });

            _scrollBarForward = new RoutedUICommand(Resources.MoveOneBarForwardCommand_Caption, Resources.MoveOneBarForwardCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.Right)
            });

            // Key.Prior is the Page Up key.
            _scrollScreenBack = new RoutedUICommand(Resources.MoveOneScreenBackwardsCommand_Caption, Resources.MoveOneScreenBackwardsCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.Prior)
            });

            // Key.Next is the Page Down key; its caption comes from a resource about moving the
            // cursor, unlike the backward counterpart.
            _scrollScreenForward = new RoutedUICommand(Resources.MoveCursorOneScreenForwardsCommand_Caption, Resources.MoveCursorOneScreenForwardsCommand_Caption, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.Next)
            });

            // Help reuses the ControlState_HelpInfoComponent_HelpInfo string as its caption and is
            // raised by F1.
            _help = new RoutedUICommand(Resources.ControlState_HelpInfoComponent_HelpInfo, Resources.ControlState_HelpInfoComponent_HelpInfo, typeof(ChartCommands), new InputGestureCollection
            {
                 new KeyGesture(Key.F1)
            });

            // AskBid gets an empty gesture collection, so no key raises it. It fires only from a
            // command source such as a button or menu item, or from an explicit Execute call. Its
            // caption comes from ShowTendLineCommand_Caption.
            _askBid = new RoutedUICommand(Resources.ShowTendLineCommand_Caption, Resources.ShowTendLineCommand_Caption, typeof(ChartCommands), new InputGestureCollection());
        }

        #endregion Constructors 

        #region Properties (17) 

        /// <summary>
        /// Every property returns the one instance created in the static constructor. A handler can
        /// therefore identify a command by comparing it against these properties.
        /// </summary>
        public static RoutedUICommand AskBid
        {
            get
            {
                return _askBid;
            }
        }

        public static RoutedUICommand DeleteTool
        {
            get
            {
                return _delTool;
            }
        }

        public static RoutedUICommand GridStyleChange
        {
            get
            {
                return _gridStyleChange;
            }
        }

        public static RoutedUICommand Help
        {
            get
            {
                return _help;
            }
        }

        public static RoutedUICommand Print
        {
            get
            {
                return _print;
            }
        }

        public static RoutedUICommand RedoTool
        {
            get
            {
                return _redoTool;
            }
        }

        public static RoutedUICommand Save
        {
            get
            {
                return _save;
            }
        }

        public static RoutedUICommand ScrollBarBack
        {
            get
            {
                return _scrollBarBack;
            }
        }

        public static RoutedUICommand ScrollBarForward
        {
            get
            {
                return _scrollBarForward;
            }
        }

        public static RoutedUICommand ScrollScreenBack
        {
            get
            {
                return _scrollScreenBack;
            }
        }

        public static RoutedUICommand ScrollScreenForward
        {
            get
            {
                return _scrollScreenForward;
            }
        }

        public static RoutedUICommand ScrollToEnd
        {
            get
            {
                return _scrollToEnd;
            }
        }

        public static RoutedUICommand ShowDays
        {
            get
            {
                return _showDays;
            }
        }

        public static RoutedUICommand ShowVolumes
        {
            get
            {
                return _showVolumes;
            }
        }

        public static RoutedUICommand UndoTool
        {
            get
            {
                return _undoTool;
            }
        }

        public static RoutedUICommand ZoomIn
        {
            get
            {
                return _zoomIn;
            }
        }

        public static RoutedUICommand ZoomOut
        {
            get
            {
                return _zoomOut;
            }
        }

        #endregion Properties 

        #region Fields (17) 

        /// <summary>
        /// These fields are assigned only in the static constructor; readonly keeps each instance
        /// fixed once it is built.
        /// </summary>
        private static readonly RoutedUICommand _askBid;

        private static readonly RoutedUICommand _delTool;

        private static readonly RoutedUICommand _gridStyleChange;

        private static readonly RoutedUICommand _help;

        private static readonly RoutedUICommand _print;

        private static readonly RoutedUICommand _redoTool;

        private static readonly RoutedUICommand _save;

        private static readonly RoutedUICommand _scrollBarBack;

        private static readonly RoutedUICommand _scrollBarForward;

        private static readonly RoutedUICommand _scrollScreenBack;

        private static readonly RoutedUICommand _scrollScreenForward;

        private static readonly RoutedUICommand _scrollToEnd;

        private static readonly RoutedUICommand _showDays;

        private static readonly RoutedUICommand _showVolumes;

        private static readonly RoutedUICommand _undoTool;

        private static readonly RoutedUICommand _zoomIn;

        private static readonly RoutedUICommand _zoomOut;

        #endregion Fields 
    }
}
