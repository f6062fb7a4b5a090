/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
using System.ServiceModel;

namespace Common.Tools
{
    internal sealed class ConditionEventArgsClientScope
    {
        protected internal static readonly ConditionEventArgsClientScope versionList;
    }
}
