/*
 * Exposes one readonly static instance of itself, created on first use of the type, and nothing
 * else.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class VectorManagerTreeNodeEditor
    {
        protected internal static readonly VectorManagerTreeNodeEditor versionList = new VectorManagerTreeNodeEditor();
    }
}
