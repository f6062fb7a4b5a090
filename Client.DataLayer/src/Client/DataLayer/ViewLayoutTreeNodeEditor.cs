/*
 * Declares a sealed class with a single readonly static instance as its only member.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewLayoutTreeNodeEditor
    {
        protected internal static readonly ViewLayoutTreeNodeEditor versionList = new ViewLayoutTreeNodeEditor();
    }
}
