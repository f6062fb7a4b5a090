namespace Client.UIX
{
    internal sealed class ClientDictionaryClientScope
    {
        internal static void FreeDatabase(System.ComponentModel.PropertyChangedEventHandler versionList, object previousOutput, System.ComponentModel.PropertyChangedEventArgs logDisposed)
        {
            versionList.Invoke(previousOutput, logDisposed);
        }
    }
}
