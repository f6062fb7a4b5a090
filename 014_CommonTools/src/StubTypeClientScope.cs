namespace Common.Tools
{
    /// <summary>
    /// Readonly static instance created once at type initialization and shared by all callers.
    /// </summary>
    internal sealed class StubTypeClientScope
    {
        // FIELDS //

        protected internal static readonly StubTypeClientScope versionList = new StubTypeClientScope();
    }
}
