/*
 * FreeDatabase compares two strings with ==, an ordinal case-sensitive check in which two nulls
 * count as equal.
 */
namespace Client.Components
{
    internal sealed class AspectCollection
    {
        internal static readonly AspectCollection Instance;

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
