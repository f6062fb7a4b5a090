/*
 * Holds a shared instance plus a helper that writes a decimal into a caller's nullable decimal
 * through ref, so HasValue is true after the call.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class ToolboxTokenClientScope
    {
        // FIELDS //

        internal static readonly ToolboxTokenClientScope versionList = new ToolboxTokenClientScope();

        internal static void FreeDatabase(ref decimal? versionList, decimal previousOutput)
        {
            versionList = new decimal?(previousOutput);
        }
    }
}
