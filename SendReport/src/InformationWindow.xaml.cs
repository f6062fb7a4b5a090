/*
 * A borderless dialog centred on its owner and hidden from the taskbar, which sizes its top border
 * once on load, can be dragged with the left mouse button and closes itself with a dialog result
 * when OK is clicked.
 */
using System.Windows;
using System.Windows.Input;

namespace SendReport
{
    /// <summary>
    ///     Логика взаимодействия для InformationWindow.xaml
    /// </summary>
    public partial class InformationWindow : Window
    {
        #region Constructors

        public InformationWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
            Loaded += InformationWindowLoaded;
        }

        private void InformationWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Fills the width left beside the header and close button, minus 2; unsubscribing
            // makes this run only on the first load.
            TopBorder.Width = ActualWidth - HeaderStackPanel.ActualWidth - CloseButton.ActualWidth - 2;
            Loaded -= InformationWindowLoaded;
        }

        #endregion

        #region Override methods

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // DragMove needs the left button held, which holds inside this handler.
            DragMove();
        }

        #endregion

        #region Event handlers

        private void ButtonOkOnClick(object sender, RoutedEventArgs e)
        {
            // Binds to Close(bool) with true, since C# drops base-class overloads when a derived
            // one applies.
            Close();
        }

        #endregion

        #region Protected methods

        protected void Close(bool result = true)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it.
            Window owner = Parent as Window ?? GetWindow(this);

            if (owner != null)
                owner.DialogResult = result;
        }

        #endregion
    }
}
