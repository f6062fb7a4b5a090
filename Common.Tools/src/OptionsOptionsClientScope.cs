/*
 * Holds a shared instance plus a factory that creates an ArgumentNullException whose parameter
 * name is the given string; the exception is returned, not thrown.
 */
namespace Common.Tools
{
    internal sealed class OptionsOptionsClientScope
    {
        // FIELDS //

        internal static readonly OptionsOptionsClientScope versionList = new OptionsOptionsClientScope();

        internal static System.ArgumentNullException FreeDatabase(string versionList)
        {
            return new System.ArgumentNullException(versionList);
        }
    }
}
