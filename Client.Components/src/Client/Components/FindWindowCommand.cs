/*
 * Holds one shared routed UI command bound to Ctrl+F. It is created once in the static
 * constructor, so every binding and handler refers to the same instance.
 */
namespace Client.Components {
    using System.Windows.Input;

    public sealed class FindWindowCommand {
        static readonly RoutedUICommand _openFindWindowCommand;
        static FindWindowCommand() {
            _openFindWindowCommand = new RoutedUICommand("NEW", "FINDWIN", typeof(FindWindowCommand), new InputGestureCollection { new KeyGesture(Key.F, ModifierKeys.Control) });
        }

        public static RoutedUICommand OpenFindWindowCommand { get { return _openFindWindowCommand; } }
    }
}
