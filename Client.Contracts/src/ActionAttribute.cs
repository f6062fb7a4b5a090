namespace Client.Contracts {
    internal sealed class ActionAttribute {
        internal static void FreeDatabase(System.EventHandler versionList, object previousOutput, System.EventArgs logDisposed)
        {
            versionList(previousOutput, logDisposed);
        }
    }
}
