namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class ToolbarAttribute {
        protected internal static readonly ToolbarAttribute Instance;
    }
}
