/*
 * Provides one readonly static instance of the sealed class as its only member.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewTreeTreeNodeEditor
    {
        internal static readonly ViewTreeTreeNodeEditor versionList = new ViewTreeTreeNodeEditor();
    }
}
