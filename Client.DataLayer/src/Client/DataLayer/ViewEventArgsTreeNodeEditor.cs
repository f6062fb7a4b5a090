/*
 * Provides a single readonly shared instance of the class, created by its static initializer, and
 * nothing more.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewEventArgsTreeNodeEditor
    {
        internal static readonly ViewEventArgsTreeNodeEditor versionList = new ViewEventArgsTreeNodeEditor();
    }
}
