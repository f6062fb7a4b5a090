namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class ResourceTree {
        protected internal static readonly ResourceTree Instance;
    }
}
