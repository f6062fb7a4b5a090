/*
 * Truncates a double toward zero into an int, so 2.9 gives 2 and -2.9 gives -2, and
 * DirectoryProject forwards to StreamManagerClientScope.
 */
namespace Common.Tools
{
    internal sealed class LineClientScope
    {
        internal static readonly LineClientScope versionList;

        internal static int FreeDatabase(double versionList)
        {
            return (int)versionList;
        }

        internal static void DirectoryProject()
        {
            StreamManagerClientScope.FreeDatabase();
        }
    }
}
