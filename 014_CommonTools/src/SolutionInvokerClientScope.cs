namespace Common.Tools
{
    /// <summary>
    /// One shared instance, built when the type is first used and never reassigned.
    /// </summary>
    internal sealed class SolutionInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly SolutionInvokerClientScope versionList = new SolutionInvokerClientScope();
    }
}
