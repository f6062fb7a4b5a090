/*
 * Holds one shared routed UI command named StartPauseTestingCommand, bound to the Space key. It is
 * created once in the static constructor, with the same string used for both its text and its
 * name.
 */
namespace Client.Components {
    using System.Windows.Input;

    public sealed class TestingControlBarCommand {
        static readonly RoutedUICommand _startPauseTesting;

        static TestingControlBarCommand() {
            _startPauseTesting = new RoutedUICommand("StartPauseTestingCommand", "StartPauseTestingCommand", typeof(TestingControlBarCommand),
                new InputGestureCollection { new KeyGesture(Key.Space) });


        }

        public static RoutedUICommand StartPauseTesting { get { return _startPauseTesting; } }
    }
}
