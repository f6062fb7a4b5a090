/*
 * Holds one shared instance of this sealed class, created once when the type initializes, and
 * declares no other members.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class VectorEditorTreeNodeEditor
    {
        protected internal static readonly VectorEditorTreeNodeEditor versionList = new VectorEditorTreeNodeEditor();
    }
}
