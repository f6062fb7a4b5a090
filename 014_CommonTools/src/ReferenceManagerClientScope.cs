namespace Common.Tools
{
    /// <summary>
    /// Readonly static instance created once at type initialization and shared by all callers.
    /// </summary>
    internal sealed class ReferenceManagerClientScope
    {
        // FIELDS //

        internal static readonly ReferenceManagerClientScope versionList = new ReferenceManagerClientScope();
    }
}
