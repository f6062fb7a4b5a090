/*
 * Declares a sealed class whose only member is a readonly static instance built at type
 * initialization.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class VectorStreamTreeNodeEditor
    {
        protected internal static readonly VectorStreamTreeNodeEditor versionList = new VectorStreamTreeNodeEditor();
    }
}
