/*
 * Compares two LoginInfo values with LoginInfo's == operator, which means reference identity
 * unless that type defines its own ==.
 */
namespace Common.Tools
{
    internal sealed class FunctionDictionaryClientScope
    {
        internal static readonly FunctionDictionaryClientScope versionList;

        internal static bool FreeDatabase(GarsaVik.Common.Contracts.Client.Global.LoginInfo versionList, GarsaVik.Common.Contracts.Client.Global.LoginInfo previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
