/*
 * Turns a runtime type handle back into its Type through Type.GetTypeFromHandle; the static
 * self-typed field is never assigned and stays null.
 */
namespace Common.Tools
{
	internal sealed class ActionDictionaryClientScope
	{
        internal static readonly ActionDictionaryClientScope versionList;

        internal static System.Type FreeDatabase(System.RuntimeTypeHandle versionList)
        {
            return System.Type.GetTypeFromHandle(versionList);
        }
    }
}
