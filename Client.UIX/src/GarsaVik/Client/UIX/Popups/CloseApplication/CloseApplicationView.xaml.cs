using System.Windows;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Client.UIX.Popups.CloseApplication
{
    /// <summary>
    /// Interaction logic for CloseApplicationView.xaml
    /// </summary>
internal sealed partial class CloseApplicationView : BaseWindowView
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public CloseApplicationView(object viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }

    /// <summary>
    /// Событие Ok
    /// </summary>
    /// <param name="sender">Игнорирую</param>
    /// <param name="e">Игнорируется</param>
    private void ButtonOkOnClick(object sender, RoutedEventArgs e)
    {
        // True tells the code that opened the dialog that closing was confirmed.
        Close(true);
    }

    /// <summary>
    /// Кнопка отмена
    /// </summary>
    /// <param name="sender">Игнорируется</param>
    /// <param name="e">Игнорируется</param>
    private void ButtonCancelOnClick(object sender, RoutedEventArgs e)
    {
        // Cancel reports false so the caller can tell it apart from Ok.
        Close(false);
    }
}
}
