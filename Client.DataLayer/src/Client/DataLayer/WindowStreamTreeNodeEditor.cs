/*
 * Holds exactly one shared instance of the class, built by its static field initializer.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowStreamTreeNodeEditor
    {
        internal static readonly WindowStreamTreeNodeEditor versionList = new WindowStreamTreeNodeEditor();
    }
}
