/*
 * Exposes a single readonly static instance of the class, created at type initialization, and
 * nothing else.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileEditorTreeNodeEditor
    {
        internal static readonly XmlFileEditorTreeNodeEditor versionList = new XmlFileEditorTreeNodeEditor();
    }
}
