namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class SelectionConverter {
        protected internal static readonly SelectionConverter Instance;
    }
}
