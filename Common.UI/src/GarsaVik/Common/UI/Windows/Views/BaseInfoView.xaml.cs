namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    ///     Interaction logic for BaseInfoView.xaml
    /// </summary>
    internal sealed partial class BaseInfoView
    {
        /// <summary>
        /// The data context goes to the base window, which also supplies the OK and Cancel click
        /// handlers used in the markup.
        /// </summary>
        public BaseInfoView(object dataContext)
            : base(dataContext)
        {
            InitializeComponent();
        }
    }
}
