namespace Common.Tools
{
    /// <summary>
    /// Readonly static instance created once at type initialization and shared by all callers.
    /// </summary>
    internal sealed class RegistryAttributeClientScope
    {
        // FIELDS //

        protected internal static readonly RegistryAttributeClientScope versionList = new RegistryAttributeClientScope();
    }
}
