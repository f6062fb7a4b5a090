/*
 * Defines two shared routed UI commands, created once in the static constructor: a new-order
 * command bound to F9 and a help command bound to F1. The static properties always return the same
 * instances, so bindings and handlers anywhere refer to one command each.
 */
namespace Client.Components {
    using System.Windows.Input;

    public sealed class MainCommands {
        static readonly RoutedUICommand _openOrder;
        static readonly RoutedUICommand _helpCommand;
        static MainCommands() {
            _openOrder = new RoutedUICommand("New order", "NewOrderCommand", typeof(MainCommands),
                new InputGestureCollection { new KeyGesture(Key.F9) });

            _helpCommand = new RoutedUICommand("Help", "HelpCommand", typeof(MainCommands), new InputGestureCollection { new KeyGesture(Key.F1) });
        }
        public static RoutedUICommand OpenOrder { get { return _openOrder; } }

        public static RoutedUICommand HelpCommand { get { return _helpCommand; } }
    }
}
