/*
 * Returns Item1 of a string pair; pairs built by ImageClientScope hold their first argument in
 * Item1.
 */
using System.Reflection.Emit;

namespace Common.Tools
{
    internal sealed class ActivityTypeClientScope
    {
        protected internal static readonly ActivityTypeClientScope versionList;

        internal static string FreeDatabase(System.Tuple<string, string> versionList)
        {
            return versionList.Item1;
        }
    }
}
