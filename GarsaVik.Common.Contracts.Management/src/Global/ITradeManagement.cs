/*
 * Declares the WCF service contract for managing trading reference data: instruments and their
 * localizations, trade conditions and their localizations, currencies, holidays and their
 * localizations, and instrument categories, plus read-only queries for orders, positions and
 * closed positions. Reads return arrays of DTOs. Most writes take a single DTO together with an
 * UpdateKind and return a DTO of the same type. Each operation lists the typed faults it may send,
 * and clients receive only those listed types as typed faults.
 */
using GarsaVik.Common.Contracts.Client;
using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Management.DTO;
using System;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Infrastructure.Interfaces.Global;

namespace GarsaVik.Common.Contracts.Management.Global {
    /// <summary>
    /// The contract namespace becomes part of the message and metadata names, so changing it, or
    /// renaming or re-signing an operation, breaks clients built against the current contract.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Global")]
    public interface ITradeManagement {
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        EditableInstrumentDTO[] GetInstruments();

        /// <summary>
        /// Declares both a concurrency fault and an update fault besides the security and access
        /// faults, so a caller of this write can handle a rejected change separately from a refused
        /// request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(UpdateError))]
        EditableInstrumentDTO SaveInstrument(EditableInstrumentDTO instrument, UpdateKind kind);

        /// <summary>
        /// Localizations are fetched per instrument ID rather than returned with GetInstruments, so
        /// a client that needs them makes one extra call per instrument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        EditableInstrumentLocalizationDTO[] GetInstrumentLocalization(Guid instrumentID);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(ArgumentNullError))]
        EditableInstrumentLocalizationDTO SaveInstrumentLocalization(EditableInstrumentLocalizationDTO localization, UpdateKind kind);

        /// <summary>
        /// Trade conditions follow the same split as instruments, with an array read and a
        /// single-DTO write that takes an UpdateKind.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeConditionDTO[] GetTradeConditions();

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(ArgumentNullError))]
        TradeConditionDTO SaveTradeConditions(TradeConditionDTO condition, UpdateKind kind);

        /// <summary>
        /// Localizations can be read all at once here or narrowed to one trade condition ID with
        /// the next operation; both return the same DTO type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeConditionLocalizableDTO[] GetTradeConditionLocalizations();

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        TradeConditionLocalizableDTO[] GetTradeConditionLocalizationsForID(Guid tradeConditionID);

        /// <summary>
        /// The name differs from the Save methods, but the shape is the same: one localization DTO
        /// and an UpdateKind in, one DTO out.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        TradeConditionLocalizableDTO UpdateTradeConditionLocalization(TradeConditionLocalizableDTO localization, UpdateKind kind);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        CurrencyDTO[] GetCurrencies();

        /// <summary>
        /// Holidays are read by a from/to range, while their localizations can be read either per
        /// holiday ID or for a start/stop range.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        HolidayDTO[] GetHolidays(DateTime from, DateTime to);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(SecurityError))]
        HolidayDTO UpdateHoliday(HolidayDTO holiday, UpdateKind kind);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        HolidaysLocalizationDTO[] GetHolidayLocalizationsForID(Guid holidayID);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        HolidaysLocalizationDTO[] GetHolidayLocalizationsForRange(DateTime startFrom, DateTime stopAt);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ArgumentNullError))]
        HolidaysLocalizationDTO UpdateHolidayLocalization(HolidaysLocalizationDTO localization, UpdateKind kind);

        /// <summary>
        /// Returns the same DTO type as GetInstruments, so clients can process both lists the same
        /// way.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(ArgumentNullException))]
        EditableInstrumentDTO[] GetActiveInstruments();

        /// <summary>
        /// A bulk operation with no return value that acts on holidays as a whole rather than on
        /// one DTO, so problems reach the caller only as the declared faults. Among the holiday
        /// operations, only this one declares ArgumentOutOfRangeError.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        void ShiftAllHolidays(TimeSpan shiftStart, TimeSpan shiftEnd);

        /// <summary>
        /// Time zones are passed as plain string IDs, so the contract itself places no format on
        /// them; a bad ID can reach the caller only as one of the listed faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        void ChangeTimezoneForAllHolidays(string timezoneFromId, string timezoneToId);

        /// <summary>
        /// The optional arguments default to null. These defaults help only callers compiled
        /// against this interface, because WCF metadata does not carry C# default values and
        /// generated proxies must pass every argument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        OrderDTO[] GetOrders(DateTime from, DateTime to, byte[] timestamp = null, Guid? accountId = null, string accNumber = null);

        /// <summary>
        /// Both accountId and accNumber are optional, and the contract does not say which one wins
        /// if both are given. isActiveOnly defaults to false.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        PositionDTO[] GetPositions(DateTime from, DateTime to, byte[] timestamp = null, bool isActiveOnly = false, Guid? accountId = null, string accNumber = null);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        ClosedPositionDTO[] GetClosedPosition(DateTime from, DateTime to, byte[] timestamp = null, Guid? accountId = null, string accNumber = null);

        /// <summary>
        /// Unlike the other writes in this contract, this operation and the next declare
        /// EntityNotFound&lt;Guid&gt; and ArgumentOutOfRangeException instead of concurrency and
        /// update faults, so clients must catch a different fault set.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        InstrumentsCategoryLocalizationDTO UpdateInstrumentsCategoryLocalization(InstrumentsCategoryLocalizationDTO instrumentsCategoryLocalization, UpdateKind kind);

        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        InstrumentsCategoryDTO UpdateInstrumentsCategory(InstrumentsCategoryDTO instrumentsCategory, UpdateKind kind);
    }
}
