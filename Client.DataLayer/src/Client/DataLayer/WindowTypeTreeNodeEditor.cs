/*
 * Keeps one static instance of this sealed class as its only member, never reassigned.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowTypeTreeNodeEditor
    {
        internal static readonly WindowTypeTreeNodeEditor versionList = new WindowTypeTreeNodeEditor();
    }
}
