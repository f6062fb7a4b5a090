/*
 * Returns true only when the first TimeSpan is strictly longer than the second; two equal spans
 * give false.
 */
namespace Common.Tools
{
    internal sealed class AspectFactoryClientScope
    {
        internal static readonly AspectFactoryClientScope versionList;

        internal static bool FreeDatabase(System.TimeSpan versionList, System.TimeSpan previousOutput)
        {
            return versionList > previousOutput;
        }
    }
}
