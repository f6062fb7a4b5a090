using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.DTO.Accounts;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Errors.DTO;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Infrastructure.Interfaces.Global;
using System;
using System.ServiceModel;

namespace GarsaVik.Common.Contracts.Management.Security
{
    /// <summary>
    /// Сервис управления <see cref="BaseAccountDTO"/>.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Security")]
    public interface IAccountManagement
    {
        /// <summary>
        /// Получить все реальные счета.
        /// </summary>
        /// <param name="groupID">Группа.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        RealTradeAccountDTO[] GetRealTradeAccounts(Guid? groupID);
        
        /// <summary>
        /// Получить все демо счета.
        /// </summary>
        /// <param name="groupID">Группа.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        DemoTradeAccountDTO[] GetDemoTradeAccounts(Guid? groupID);

        /// <summary>
        /// Получить счета клиентов.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        UserAccountDTO[] GetUserAccounts();

        /// <summary>
        /// Получить системный счет.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        SystemAccountDTO[] GetSystemAccounts();
        
        /// <summary>
        /// Обновить клиентский счет.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        RealTradeAccountDTO UpdateTradeAccount(RealTradeAccountDTO account, UpdateKind kind);

        /// <summary>
        /// Обновить клиентский демо счет.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(UpdateError))]
        DemoTradeAccountDTO UpdateDemoAccount(DemoTradeAccountDTO account, UpdateKind kind);

        /// <summary>
        /// Обновить баланс счета.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        DemoTradeAccountDTO UpdateDemoAccountBalance(Guid accountId, decimal money, string description);

        /// <summary>
        /// Обновить клиентский счет.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        UserAccountDTO UpdateUserAccount(UserAccountDTO account, UpdateKind kind);

        /// <summary>
        /// Обновить системный счет.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        SystemAccountDTO UpdateSystemAccount(SystemAccountDTO account, UpdateKind kind);
        
        /// <summary>
        /// Получить типы торговых счетов.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeAccountTypeDTO[] GetTradeAccountTypes();

        /// <summary>
        /// Обновить тип торгового счета.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ArgumentNullError))]
        TradeAccountTypeDTO UpdateTradeAccountType(TradeAccountTypeDTO accountType, UpdateKind kind);

        /// <summary>
        /// Получить локализации всех типов торгового счета.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeAccountTypeLocalizationDTO[] GetTradeAccountTypeLocalizations();

        /// <summary>
        /// Получить локализации типа торгового счета.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeAccountTypeLocalizationDTO[] GetLocalizationsForTradeAccountType(Guid accountType);

        /// <summary>
        /// Обновить локализацию типа торгового счета.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        TradeAccountTypeLocalizationDTO UpdateTradeAccountTypeLocalization(TradeAccountTypeLocalizationDTO localization, UpdateKind kind);
        
        /// <summary>
        /// Получить все условия торговых счетов.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeAccountTypeTradeConditionDTO[] GetAllAccountTypeTradeConditions();

        /// <summary>
        /// Получить условия торговых счетов типа.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeAccountTypeTradeConditionDTO[] GetAccountTypeTradeConditions(Guid accountTypeID);

        /// <summary>
        /// Обновить условия торгового счета типа.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        TradeAccountTypeTradeConditionDTO UpdateAccountTypeTradeCondition(TradeAccountTypeTradeConditionDTO tradeAccountTypeTradeCondition, UpdateKind kind);

        /// <summary>
        /// Проверяет условие, что торговый счет с таким номером уже существует.
        /// </summary>
        /// <param name="number">Номер счета.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        bool IsAccountExist(string number);

        /// <summary>
        /// Получить все счета.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        BaseAccountDTO[] GetAllAccounts();

        /// <summary>
        /// Получить список аккаунтов для пользователя, в том числе и демо.
        /// </summary>
        /// <param name="userID">Пользователь, для которого ищутся аккаунты.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        BaseAccountDTO[] GetAllAccountsForUser(Guid userID);

        /// <summary>
        /// Получить аккаунт по id.
        /// </summary>
        /// <param name="accountID">id портфеля.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        BaseAccountDTO GetAccountByID(Guid accountID);

        /// <summary>
        /// Сгенерировать номер для нового аккаунта.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(AccessError))]
        string GenerateAccountNumber();

        /// <summary>
        /// Выдать баланс торгового счета. Если не указывать ID и Номер, то баланс будет выдаваться для каждого счета.
        /// </summary>
        /// <param name="accountID">ID счета.</param>
        /// <param name="accountNumber">Номер счета.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentNullException))]
        AccountTotalDTO GetAccountTotal(Guid? accountID = null, string accountNumber = null);
    }
}
