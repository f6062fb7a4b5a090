/*
 * Holds exactly one static instance of this class, set once and never reassigned afterwards.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class VectorTypeTreeNodeEditor
    {
        internal static readonly VectorTypeTreeNodeEditor versionList = new VectorTypeTreeNodeEditor();
    }
}
