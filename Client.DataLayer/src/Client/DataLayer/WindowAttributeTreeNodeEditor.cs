/*
 * Keeps one shared instance of this sealed class, created once at type initialization, and
 * declares nothing else.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowAttributeTreeNodeEditor
    {
        protected internal static readonly WindowAttributeTreeNodeEditor versionList = new WindowAttributeTreeNodeEditor();
    }
}
