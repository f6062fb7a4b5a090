/*
 * Holds a shared instance plus a helper that concatenates two delegates' invocation lists; a null
 * argument yields the other one, so combining onto null starts a new list.
 */
namespace Common.Tools
{
    internal sealed class QueueEditorClientScope
    {
        // FIELDS //

        internal static readonly QueueEditorClientScope versionList = new QueueEditorClientScope();

        internal static System.Delegate FreeDatabase(System.Delegate versionList, System.Delegate previousOutput)
        {
            return System.Delegate.Combine(versionList, previousOutput);
        }
    }
}
