/*
 * Declares a sealed class holding one readonly static instance created during type initialization.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewSiteTreeNodeEditor
    {
        internal static readonly ViewSiteTreeNodeEditor versionList = new ViewSiteTreeNodeEditor();
    }
}
