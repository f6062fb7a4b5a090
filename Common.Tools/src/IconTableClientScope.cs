/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a string and an int and is typed to return a char.
 */
namespace Common.Tools
{
    internal sealed class IconTableClientScope
    {
        protected internal static readonly IconTableClientScope versionList;

        internal static char FreeDatabase(string versionList, int previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
