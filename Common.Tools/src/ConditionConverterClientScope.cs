/*
 * Declares only a static readonly field of its own type, left null.
 */
namespace Common.Tools
{
    internal sealed class ConditionConverterClientScope
    {
        internal static readonly ConditionConverterClientScope versionList;
    }
}
