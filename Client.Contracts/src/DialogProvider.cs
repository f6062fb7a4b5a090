namespace Client.Contracts {
    internal sealed class DialogProvider {
        internal static void FreeDatabase(System.ComponentModel.PropertyChangedEventHandler versionList, object previousOutput, System.ComponentModel.PropertyChangedEventArgs logDisposed)
        {
            versionList(previousOutput, logDisposed);
        }
    }
}
