/*
 * Returns the shared Encoding.UTF8 instance; GroupTokenClientScope takes such an Encoding to turn
 * strings into bytes.
 */
namespace Common.Tools
{
    internal sealed class ConfigStackClientScope
    {
        internal static readonly ConfigStackClientScope versionList;

        internal static System.Text.Encoding FreeDatabase()
        {
            return System.Text.Encoding.UTF8;
        }
    }
}
