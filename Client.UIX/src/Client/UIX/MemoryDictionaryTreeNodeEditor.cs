namespace Client.UIX
{
    internal sealed class MemoryDictionaryTreeNodeEditor
    {
        internal static System.Reflection.Assembly FreeDatabase()
        {
            return System.Reflection.Assembly.GetEntryAssembly();
        }
    }
}
