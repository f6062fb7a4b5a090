namespace Client.UIX
{
    internal sealed class TemplateResolverClientScope
    {
        internal static void FreeDatabase(System.Threading.SynchronizationContext versionList, System.Threading.SendOrPostCallback previousOutput, object logDisposed)
        {
            versionList.Post(previousOutput, logDisposed);
        }
    }
}
