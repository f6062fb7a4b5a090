namespace Client.Contracts {
    internal sealed class ContextInvoker {
        internal static string FreeDatabase(System.ResolveEventArgs versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
