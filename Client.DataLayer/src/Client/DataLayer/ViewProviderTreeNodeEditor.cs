/*
 * Exposes a single readonly static instance of this sealed class, built at type initialization,
 * and nothing else.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewProviderTreeNodeEditor
    {
        protected internal static readonly ViewProviderTreeNodeEditor versionList = new ViewProviderTreeNodeEditor();
    }
}
