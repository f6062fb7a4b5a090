using System.Windows;

namespace GarsaVik.Client.UIX.Popups.CreateProfile
{
    /// <summary>
    /// Interaction logic for CreateProfileView.xaml
    /// </summary>
public partial class CreateProfileView
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public CreateProfileView(object viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }

    /// <summary>
    /// Событие Ok
    /// </summary>
    /// <param name="sender">Игнорируется</param>
    /// <param name="e">Игнорируется</param>
    private void ButtonOkOnClick(object sender, RoutedEventArgs e)
    {
        // True tells the code that opened the dialog to accept the entered profile.
        Close(true);
    }

    /// <summary>
    /// Кнопка отмена
    /// </summary>
    /// <param name="sender">Игнорируется</param>
    /// <param name="e">Игнорируется</param>
    private void ButtonCancelOnClick(object sender, RoutedEventArgs e)
    {
        // Cancel reports false so the caller can ignore the input.
        Close(false);
    }
}
}
