/*
 * Serves as a base for user controls used as window content that end their window through OK or
 * Cancel.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.LayoutControls.Common;

namespace GarsaVik.Client.LayoutControls.Windows
{
    public class BaseWindowView : UserControl
    {
        private Window _window;

        protected BaseWindowView(object dc)
        {
            DataContext = dc;
        }

        /// <summary>
        /// Reads the non-public IsModal property of Window through reflection.
        /// </summary>
        private static bool IsModal(Window window) => (bool)typeof(Window).GetProperty("IsModal", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(window, null);

        protected void Close(bool result = true)
        {
            // The window is looked up once, from Parent or else from the visual tree, and then
            // cached.
            if (_window == null)
                _window = Parent as Window ?? Window.GetWindow(this);
            if (_window != null)
            {
                // For a modal window, setting DialogResult closes it and gives ShowDialog its
                // return value. Otherwise the result is handed to an IResultable window before the
                // window is closed. With no window found, WindowNotFoundException is thrown.
                if (IsModal(_window))
                    _window.DialogResult = result;
                else
                {
                    if (_window is IResultable resultable)
                        resultable.Result = result;
                    _window.Close();
                }
            }
            else
                throw new WindowNotFoundException();
        }

        protected virtual void ButtonOkOnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected virtual void ButtonCancelOnClick(object sender, RoutedEventArgs e)
        {
            Close(false);
        }
    }

}
