namespace Client.UIX
{
    internal sealed class DialogHelperTreeNodeEditor
    {
        internal static System.AppDomain FreeDatabase()
        {
            return System.AppDomain.CurrentDomain;
        }
    }
}
