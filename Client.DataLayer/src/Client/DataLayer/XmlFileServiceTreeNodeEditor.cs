/*
 * Holds one shared static instance and turns a given database connection into a new command
 * object.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileServiceTreeNodeEditor
    {
        protected internal static readonly XmlFileServiceTreeNodeEditor versionList = new XmlFileServiceTreeNodeEditor();

        /// <summary>
        /// Returns the new command created by the connection passed in, not by the static field of
        /// the same name; a null argument throws.
        /// </summary>
        internal static System.Data.IDbCommand FreeDatabase(System.Data.IDbConnection versionList)
        {
            return versionList.CreateCommand();
        }
    }
}
