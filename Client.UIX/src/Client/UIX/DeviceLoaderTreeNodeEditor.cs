namespace Client.UIX
{
    internal sealed class DeviceLoaderTreeNodeEditor
    {
        internal static System.Reflection.Assembly FreeDatabase()
        {
            return System.Reflection.Assembly.GetEntryAssembly();
        }
    }
}
