/*
 * Exposes a single readonly static instance of the class, built by the field initializer, as its
 * only member.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class WindowEventArgsTreeNodeEditor
    {
        protected internal static readonly WindowEventArgsTreeNodeEditor versionList = new WindowEventArgsTreeNodeEditor();
    }
}
