/*
 * Provides one readonly static instance of this sealed class as its only member.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileSiteTreeNodeEditor
    {
        internal static readonly XmlFileSiteTreeNodeEditor versionList = new XmlFileSiteTreeNodeEditor();
    }
}
