/*
 * Holds one static instance of this sealed class, assigned once and readonly afterwards.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowInfoTreeNodeEditor
    {
        internal static readonly WindowInfoTreeNodeEditor versionList = new WindowInfoTreeNodeEditor();
    }
}
