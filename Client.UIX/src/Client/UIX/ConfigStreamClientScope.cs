namespace Client.UIX
{
    internal sealed class ConfigStreamClientScope
    {
        internal static System.ComponentModel.BackgroundWorker FreeDatabase()
        {
            return new System.ComponentModel.BackgroundWorker();
        }
    }
}
