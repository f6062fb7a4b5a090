namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileTableTreeNodeEditor
    {
        /// <summary>
        /// Shared readonly instance; the sealed type blocks subclasses, so protected is moot.
        /// </summary>
        protected internal static readonly XmlFileTableTreeNodeEditor versionList = new XmlFileTableTreeNodeEditor();

        /// <summary>
        /// Only the unpacking path calls this, so it is not available in this build.
        /// </summary>
        internal static void FreeDatabase(System.IO.MemoryStream versionList, int previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
