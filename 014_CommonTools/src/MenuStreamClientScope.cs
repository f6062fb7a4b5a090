namespace Common.Tools
{
    using GarsaVik.Common.Contracts.Client.Global.Serialization;

    /// <summary>
    /// Readonly static instance created once at type initialization and shared by all callers.
    /// </summary>
    internal sealed class MenuStreamClientScope
    {
        // FIELDS //
        internal static readonly MenuStreamClientScope versionList = new MenuStreamClientScope();
    }
}
