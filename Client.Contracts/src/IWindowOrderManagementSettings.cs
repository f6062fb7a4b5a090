namespace Client.Contracts {
    /// <summary>
    /// Order management window settings: whether stops are entered in pips.
    /// </summary>
    public interface IWindowOrderManagementSettings {
        bool FreeComponent {
            get;
            set;
        }
    }
}
