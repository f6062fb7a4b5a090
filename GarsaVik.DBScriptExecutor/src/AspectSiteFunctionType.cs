/*
 * FreeDatabase compares two strings with ordinal, case-sensitive ==, so "A" and "a" differ while
 * two nulls count as equal.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectSiteFunctionType
    {  
        #region Private
        internal static readonly AspectSiteFunctionType? versionList;
        #endregion

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
