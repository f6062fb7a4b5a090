namespace Common.Tools
{
    /// <summary>
    /// Readonly static instance created once at type initialization and shared by all callers.
    /// </summary>
    internal sealed class SelectionCollectionClientScope
    {
        // FIELDS //

        protected internal static readonly SelectionCollectionClientScope versionList = new SelectionCollectionClientScope();
    }
}
