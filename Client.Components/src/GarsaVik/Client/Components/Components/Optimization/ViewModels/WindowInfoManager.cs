using System.Windows;
using System.Windows.Controls;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Client.Components.Components.Optimization.ViewModels
{
    /// <summary>
    /// A window that shows a titled message, which may change while the window is open.
    /// </summary>
    internal sealed class WindowInfoManager : Window
    {
        private readonly TextBlock _message = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };

        public WindowInfoManager(string title, string message, MessageType messageType)
        {
            Title = title;
            Message = message;
            Content = _message;
            SizeToContent = SizeToContent.WidthAndHeight;
            MaxWidth = 500;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (Application.Current != null && Application.Current.MainWindow != this)
                Owner = Application.Current.MainWindow;
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }
    }
}
