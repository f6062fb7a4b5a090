/*
 * FreeDatabase accepts an assembly and a string but always throws NotSupportedException, so it
 * never returns a stream.
 */
namespace Client.Components
{
    internal sealed class ActivityQueue
    {
        protected internal static readonly ActivityQueue Instance;

        internal static System.IO.Stream FreeDatabase(global::System.Reflection.Assembly versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
