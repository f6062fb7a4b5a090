namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class SymbolEventArgs {
        internal static readonly SymbolEventArgs Instance;
    }
}
