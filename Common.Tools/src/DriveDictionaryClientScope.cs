/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes an ICryptoTransform and is typed to return an int.
 */
namespace Common.Tools
{
    internal sealed class DriveDictionaryClientScope
    {
        protected internal static readonly DriveDictionaryClientScope versionList;

        internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
