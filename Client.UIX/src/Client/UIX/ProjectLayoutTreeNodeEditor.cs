namespace Client.UIX
{
    internal sealed class ProjectLayoutTreeNodeEditor
    {
        internal static System.Reflection.Assembly FreeDatabase()
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }
    }
}
