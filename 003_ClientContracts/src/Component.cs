namespace Client.Contracts {
    /// <summary>
    /// Order management window settings: whether stops are entered in pips.
    /// </summary>
    public interface Component {
        bool FreeComponent {
            get;
            set;
        }
    }
}
