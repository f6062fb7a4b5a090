using System.Data;
using GarsaVik.Client.DataLayer;

namespace Client.DataLayer
{
    /// <summary>
    /// Opens a connection to one of the two local databases; the caller disposes it.
    /// </summary>
    public interface IDbConnectionFactory
    {
        IDbConnection ReduceAssistant(DataBaseType versionList);
    }
}
