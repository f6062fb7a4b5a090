namespace Client.DataLayer
{
    using System.Threading.Tasks;

    internal sealed class ImageScopeTreeNodeEditor
    {
        internal static TaskFactory FreeDatabase()
        {
            return Task.Factory;
        }
    }
}
