/*
 * Declares a WCF contract for managing currencies and their per-culture localizations. Two read
 * calls return all currencies or one currency's localizations. Two update calls apply an
 * UpdateKind to a single DTO and return one. The reads declare EntityNotFound<Guid> and
 * ArgumentOutOfRangeException, while the updates declare UpdateError and
 * OptimisticConcurrencyError instead, so callers need different catch blocks for each group.
 */
using System;
using System.Runtime.Versioning;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Infrastructure.Interfaces.Global;

namespace GarsaVik.Common.Contracts.Management.Global
{
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Global")]
    public interface ICurrenciesManagement
    {
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        CurrencyDTO[] GetAllCurrencies();

        /// <summary>
        /// currencyID is required, unlike the nullable filters of the accounts-groups contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        CurrencyLocalizableDTO[] GetCurrencyLocalizations(Guid currencyID);

        /// <summary>
        /// Lists OptimisticConcurrencyError, so a caller should expect that fault and be ready to
        /// reload the currency before trying again.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(AccessError))]
        CurrencyDTO UpdateCurrency(CurrencyDTO currency, UpdateKind updateKind);

        /// <summary>
        /// Works on one localization; the currency is not passed as a separate argument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(AccessError))]
        CurrencyLocalizableDTO UpdateCurrencyLocalizable(CurrencyLocalizableDTO localization, UpdateKind updateKind);

    }
}
