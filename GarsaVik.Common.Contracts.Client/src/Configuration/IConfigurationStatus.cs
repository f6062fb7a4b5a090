/*
 * Defines a WCF contract reporting version stamps of the configuration database, either for the
 * whole database or for each named table. Both operations declare a SecurityError fault. The table
 * query also declares faults for a null or out-of-range argument, so clients should expect those
 * typed faults rather than plain exceptions.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.Configuration
{
    /// <summary>
    /// The explicit Namespace replaces the default contract namespace, so clients must be built
    /// against this same value.
    /// </summary>
    [ServiceContract( Namespace = "GarsaVik.Common.Contracts.Client.Configuration" )]
    public interface IConfigurationStatus
    {
        /// <summary>
        /// Возвращает текущую версию БД конфигурации
        /// </summary>
        [OperationContract]
        [FaultContract( typeof ( SecurityError ) )]
        RowVersion GetVersion();

        /// <summary>
        /// Возвращает список версий для таблиц из переданного перечня
        /// </summary>
        [OperationContract]
        [FaultContract( typeof ( SecurityError ) )]
        [FaultContract( typeof ( ArgumentNullError ) )]
        [FaultContract( typeof ( ArgumentOutOfRangeError ) )]
        IEnumerable<TableVersion> GetTableVersions( IEnumerable<string> tableNames );
    }
}
