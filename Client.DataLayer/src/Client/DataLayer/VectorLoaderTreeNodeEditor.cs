/*
 * Keeps a single static instance, built during type initialization, as the class's only member.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class VectorLoaderTreeNodeEditor
    {
        internal static readonly VectorLoaderTreeNodeEditor versionList = new VectorLoaderTreeNodeEditor();
    }
}
