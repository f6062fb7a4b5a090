namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class PathHelper {
        protected internal static readonly PathHelper Instance;
    }
}
