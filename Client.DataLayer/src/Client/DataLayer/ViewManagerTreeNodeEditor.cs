/*
 * Holds one shared instance of the class, created once by the static field initializer.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewManagerTreeNodeEditor
    {
        protected internal static readonly ViewManagerTreeNodeEditor versionList = new ViewManagerTreeNodeEditor();
    }
}
