/*
 * Creates, without throwing it, a WebException that carries the given message, so the caller
 * decides when to throw it.
 */
namespace Common.Tools
{
    internal sealed class BitmapCollectionClientScope
    {
        internal static readonly BitmapCollectionClientScope versionList;

        internal static System.Net.WebException FreeDatabase(string versionList)
        {
            return new System.Net.WebException(versionList);
        }
    }
}
