/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a Stream and is typed to return an int.
 */
namespace Common.Tools
{
    internal sealed class DatabaseClientScope
    {
        protected internal static readonly DatabaseClientScope versionList;

        internal static int FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
