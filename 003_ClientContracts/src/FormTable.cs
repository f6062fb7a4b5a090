namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class FormTable {
        protected internal static readonly FormTable Instance;
    }
}
