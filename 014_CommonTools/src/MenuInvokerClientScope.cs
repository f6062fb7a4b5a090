namespace Common.Tools
{
    /// <summary>
    /// Single instance created at type initialization; readonly, so it is never replaced.
    /// </summary>
    internal sealed class MenuInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly MenuInvokerClientScope versionList = new MenuInvokerClientScope();
    }
}
