namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class StubStream {
        protected internal static readonly StubStream Instance;
    }
}
