/*
 * Pairs two strings into a Tuple through Tuple.Create, keeping their order, so
 * ActivityTypeClientScope reads the first string back as Item1.
 */
using System.Dynamic;
using System.Reflection.Emit;
using System.Security;
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class ImageClientScope
    {
        internal static readonly ImageClientScope versionList;

        internal static System.Tuple<string, string> FreeDatabase(string versionList, string previousOutput)
        {
            return System.Tuple.Create(versionList, previousOutput);
        }
    }
}
