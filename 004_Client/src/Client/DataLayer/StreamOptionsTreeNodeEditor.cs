namespace Client.DataLayer
{
    using System.Threading.Tasks;

    internal sealed class StreamOptionsTreeNodeEditor
    {
        internal static FileEditorFunctionType FreeDatabase(Task<FileEditorFunctionType> versionList)
        {
            return versionList.Result;
        }
    }
}
