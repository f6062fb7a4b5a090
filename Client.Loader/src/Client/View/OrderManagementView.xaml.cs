namespace Client.View
{
    /// <summary>
    /// The content of an order window; its data context is the order's view model.
    /// </summary>
    public partial class OrderManagementView
    {
        public OrderManagementView()
        {
            InitializeComponent();
        }
    }
}
