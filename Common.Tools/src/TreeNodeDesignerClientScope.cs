/*
 * Holds a shared instance plus a helper that removes every registered content handler from a
 * RestSharp client through ClearHandlers.
 */
namespace Common.Tools
{
    internal sealed class TreeNodeDesignerClientScope
    {
        // FIELDS //

        protected internal static readonly TreeNodeDesignerClientScope versionList = new TreeNodeDesignerClientScope();

        internal static void FreeDatabase(RestSharp.RestClient versionList)
        {
            versionList.ClearHandlers();
        }
    }
}
