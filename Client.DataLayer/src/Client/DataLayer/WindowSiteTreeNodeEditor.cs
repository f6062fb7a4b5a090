/*
 * Provides one readonly static instance of this sealed class and no other members.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowSiteTreeNodeEditor
    {
        protected internal static readonly WindowSiteTreeNodeEditor versionList = new WindowSiteTreeNodeEditor();
    }
}
