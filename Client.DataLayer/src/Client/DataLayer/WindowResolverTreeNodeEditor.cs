/*
 * Keeps a single static instance of the class, created when the type first initializes.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowResolverTreeNodeEditor
    {
        internal static readonly WindowResolverTreeNodeEditor versionList = new WindowResolverTreeNodeEditor();
    }
}
