/*
 * Holds one shared instance of this sealed class, built once by the static initializer, as its
 * only member.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileEventArgsTreeNodeEditor
    {
        internal static readonly XmlFileEventArgsTreeNodeEditor versionList = new XmlFileEventArgsTreeNodeEditor();
    }
}
