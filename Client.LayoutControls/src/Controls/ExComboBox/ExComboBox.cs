using System.Windows.Controls;

namespace GarsaVik.Client.LayoutControls.Controls.ExComboBox
{
    /// <summary>
    /// The combo box of the login form.
    /// </summary>
    public class ExComboBox : ComboBox
    {
    }
}
