namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class PackageDictionary {
        internal static readonly PackageDictionary Instance;
    }
}
