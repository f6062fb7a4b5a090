namespace Common.Tools
{
    using Common.Infrastructure.Interfaces;

    /// <summary>
    /// Readonly static instance created once at type initialization and shared by all callers.
    /// </summary>
    internal sealed class MemoryFactoryClientScope
    {
        // FIELDS //

        protected internal static readonly MemoryFactoryClientScope versionList = new MemoryFactoryClientScope();
    }
}
