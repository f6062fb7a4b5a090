/*
 * Declares a sealed class whose only member is one shared, readonly static instance.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowLoaderTreeNodeEditor
    {
        internal static readonly WindowLoaderTreeNodeEditor versionList = new WindowLoaderTreeNodeEditor();
    }
}
