/*
 * Keeps one static instance of the class as its only member, assigned once and never reassigned.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewResolverTreeNodeEditor
    {
        protected internal static readonly ViewResolverTreeNodeEditor versionList = new ViewResolverTreeNodeEditor();
    }
}
