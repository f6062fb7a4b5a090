/*
 * Declares a sealed class with one readonly static instance, set once at type initialization.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowTreeTreeNodeEditor
    {
        protected internal static readonly WindowTreeTreeNodeEditor versionList = new WindowTreeTreeNodeEditor();
    }
}
