/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes an AppDomain and a ResolveEventHandler and returns nothing.
 */
namespace Common.Tools
{
    internal sealed class CommandServiceClientScope
    {
        protected internal static readonly CommandServiceClientScope versionList;

        internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
