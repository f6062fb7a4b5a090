/*
 * Declares a sealed class whose only member is a readonly static instance created during type
 * initialization.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileLoaderTreeNodeEditor
    {
        protected internal static readonly XmlFileLoaderTreeNodeEditor versionList = new XmlFileLoaderTreeNodeEditor();
    }
}
