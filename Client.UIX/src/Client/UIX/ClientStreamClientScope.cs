namespace Client.UIX
{
    internal sealed class ClientStreamClientScope
    {
        internal static System.ComponentModel.PropertyChangedEventArgs FreeDatabase(string versionList)
        {
            return new System.ComponentModel.PropertyChangedEventArgs(versionList);
        }
    }
}
