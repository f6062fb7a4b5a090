/*
 * Holds a single shared instance of this class, set by its static initializer and readonly after.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewTokenTreeNodeEditor
    {
        internal static readonly ViewTokenTreeNodeEditor versionList = new ViewTokenTreeNodeEditor();
    }
}
