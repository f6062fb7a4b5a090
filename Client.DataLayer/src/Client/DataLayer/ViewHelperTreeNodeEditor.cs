/*
 * Keeps one static instance of this sealed class, built when the type first initializes.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class ViewHelperTreeNodeEditor
    {
        internal static readonly ViewHelperTreeNodeEditor versionList = new ViewHelperTreeNodeEditor();
    }
}
