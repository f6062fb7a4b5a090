/*
 * Data contracts for notifications (accounts, balances, positions, trade conditions, report state,
 * updates, bars, swaps and quotes), plus configuration, holiday, login and position-processor
 * records. Most types carry both DataContract and Serializable, so the data contract serializer
 * can write their DataMember properties and binary formatters can write their fields.
 * NotificationBaseDTO is the abstract parent of the notification kinds named in its KnownType
 * attributes and adds an exclusion flag and an account number list; its subclasses number their
 * own members from Order 4. The only logic is QuoteDTO's text form and LoginInfoDTO's value
 * equality and hashing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Model;

namespace GarsaVik.DTO
{
    /// <summary>
    /// The KnownType list lets the data contract serializer resolve these subclasses where a member
    /// is declared as NotificationBaseDTO; a new subclass must be added here before it can be read
    /// back through that declared type.
    /// </summary>
    [DataContract(IsReference = false)]
    [KnownType(typeof(NotificationPositionsDTO))]
    [KnownType(typeof(NotificationTradeConditionsDTO))]
    [KnownType(typeof(NotificationAccountDTO))]
    [KnownType(typeof(NotificationBalanceDTO))]
    [KnownType(typeof(NotificationBarsDTO))]
    [KnownType(typeof(NotificationSwapDTO))]
    [KnownType(typeof(NotificationReportStateChanged))]
    [KnownType(typeof(NotificationUpdateDTO))]
    [Serializable]
    public abstract class NotificationBaseDTO : NotificationDTO
    {
        private Boolean _isExclude;

        /// <summary>
        /// IsRequired makes deserialization throw when the element is missing, so a sender must
        /// always write both members; Order 2 and 3 keep them ahead of the subclass members, which
        /// start at 4.
        /// </summary>
        [DataMember(IsRequired = true, Order = 2)]
        public Boolean IsExclude { get { return _isExclude; } set { _isExclude = value; } }

        private String[] _accountNumbers;
        [DataMember(IsRequired = true, Order = 3)]
        public String[] AccountNumbers { get { return _accountNumbers; } set { _accountNumbers = value; } }
    }

    [DataContract()]
    [Serializable]
    public class NotificationReportStateChanged : NotificationBaseDTO
    {
        /// <summary>
        /// Undefined is the zero value, so a new instance whose status was never set reports
        /// Undefined.
        /// </summary>
        public enum Status
        {
            Undefined,
            NoReport,
            Ready,
            Error,
            InProgress
        }

        private Status _reportStatus;
        [DataMember(Order = 4)]
        public Status ReportStatus { get { return _reportStatus; } set { _reportStatus = value; } }

        private Guid _requestId;
        [DataMember(Order = 5)]
        public Guid RequestId { get { return _requestId; } set { _requestId = value; } }
    }

    /// <summary>
    /// Members without an Order are written alphabetically, and base members come before derived
    /// ones, so a ProxyConfigurationDTO goes out as FriendlyName, Id, RestTicket, then NppIP.
    /// </summary>
    [DataContract()]
    [Serializable]
    public abstract class BaseConfigDTO
    {
        private Guid _id;
        [DataMember]
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _restTicket;
        [DataMember]
        public string RestTicket
        {
            get { return _restTicket; }
            set { _restTicket = value; }
        }

        private string _friendlyName;
        [DataMember]
        public string FriendlyName
        {
            get { return _friendlyName; }
            set { _friendlyName = value; }
        }
    }

    [DataContract()]
    [Serializable]
    public class ProxyConfigurationDTO : BaseConfigDTO
    {
        private string _nppIp;
        [DataMember]
        public string NppIP
        {
            get { return _nppIp; }
            set { _nppIp = value; }
        }
    }

    /// <summary>
    /// Id has no DataMember, so the data contract serializer does not write it; it travels only
    /// when the object is binary-serialized through the auto-property's hidden field.
    /// </summary>
    [DataContract()]
    [Serializable]
    public abstract class BaseDTO
    {
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Marked only Serializable, so binary serialization writes every auto-property's hidden field,
    /// the key byte arrays included.
    /// </summary>
    [Serializable]
    public class BaseConfigurationDTO : BaseDTO
    {
        public String DbConnectionString { get; set; }

        public Byte[] PrivateKey { get; set; }

        public Byte[] PublicKey { get; set; }
    }

    [Serializable]
    public class DecisionConnectionResponseDTO : BaseDTO
    {
        /// <summary>
        /// Decision is the first ModuleConnectionDecisionType value unless it is assigned.
        /// </summary>
        public ModuleConnectionDecisionType Decision { get; set; }
    }

    /// <summary>
    /// Nothing here checks that End is not before Start or sets a DateTimeKind, so callers must
    /// agree on both.
    /// </summary>
    [DataContract()]
    [Serializable]
    public class HolidayDTO
    {
        private DateTime _start;
        [DataMember(Order = 1)]
        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        private DateTime _end;
        [DataMember(Order = 2)]
        public DateTime End
        {
            get { return _end; }
            set { _end = value; }
        }
    }

    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationAccountDTO : NotificationBaseDTO
    {
        #region Types enum
        /// <summary>
        ///     Типы модификаций торговых аккаунтов.
        /// </summary>
        public enum ModificationType
        {
            Updated,
            Activated,
            Blocked,
            Binding
        }
        #endregion

        /// <summary>
        /// Updated is the zero value, so an instance whose Type was never assigned reads as an
        /// update.
        /// </summary>
        private ModificationType _type;
        [DataMember(Order = 4)]
        public ModificationType Type { get { return _type; } set { _type = value; } }

        private Guid _accountId;
        [DataMember(Order = 5)]
        public Guid AccountId { get { return _accountId; } set { _accountId = value; } }
    }

    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationBalanceDTO : NotificationBaseDTO
    {
        /// <summary>
        /// Гуид аккаунта с которого списываются/начисляются деньги.
        /// </summary>
        private Guid _accountId;
        [DataMember(Order = 4)]
        public Guid AccountId { get { return _accountId; } set { _accountId = value; } }

        /// <summary>
        /// PositionClosed is the zero value and is what an unassigned instance carries.
        /// </summary>
        private ModificationReasone _modificationType;

        /// <summary>
        /// Тип события вызвавшего изменение в аккаунте.
        /// </summary>
        [DataMember(Order = 5)]
        public ModificationReasone ModificationType
        {
            get { return _modificationType; }
            set { _modificationType = value; }
        }

        public enum ModificationReasone
        {
            /// <summary>
            /// Создано событие из-за закрытия позиции.
            /// </summary>
            PositionClosed,
            /// <summary>
            /// Создано событие из-за ввода/вывода средств.
            /// </summary>
            MoneyTransactions,
        }
    }

    /// <summary>
    /// Adds no members, so a receiver can tell a bars notification from a swap notification only by
    /// its runtime type.
    /// </summary>
    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationBarsDTO : NotificationBaseDTO
    {
    }

    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationPositionsDTO : NotificationBaseDTO
    {
        #region Types enum
        /// <summary>
        /// Типы модификации торговых позиций.
        /// </summary>
        public enum ModificationType
        {
            Opened,
            Modified,
            Closed,
            PendingCreated,
            Canceled,
        }
        #endregion

        private ModificationType _type;
        [DataMember(Order = 4)] public ModificationType Type { get { return _type; } set { _type = value; } }

        private Guid _positionId;
        [DataMember(Order = 5)]
        public Guid PositionId { get { return _positionId; } set { _positionId = value; } }

        /// <summary>
        /// A long defaults to 0, so a sender that never sets Timestamp gets the
        /// move-to-end-of-queue case described below.
        /// </summary>
        private long _timestamp;

        /// <summary>
        /// Если 0 - значит надо передвинуть в самый конец очереди.
        /// </summary>
        [DataMember(Order = 6)]
        public long Timestamp { get { return _timestamp; } set { _timestamp = value; } }
    }

    /// <summary>
    /// класс нотификации котировки
    /// </summary>
    [DataContract()]
    [Serializable]
    public class NotificationQuoteDTO : NotificationDTO
    {
        #region Поля

        /// <summary>
        /// Null until assigned. NotificationQuoteDTO derives from NotificationDTO directly, so it
        /// carries no IsExclude or AccountNumbers and is outside the base class's KnownType list.
        /// </summary>
        private List<QuoteDTO> _quotes;

        #endregion

        #region Свойства

        /// <summary>
        /// Свойство котировка
        /// </summary>
        [DataMember(Order = 4)]
        public List<QuoteDTO> Quotes
        {
            get { return _quotes; }
            set { _quotes = value; }
        }

        #endregion
    }

    /// <summary>
    /// Like the bars notification, it adds no members of its own.
    /// </summary>
    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationSwapDTO : NotificationBaseDTO
    {
    }

    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationTradeConditionsDTO : NotificationBaseDTO
    {
        #region Types enum
        /// <summary>
        ///     Типы модификации торговых условий.
        /// </summary>
        public enum ModificationType
        {
            /// <summary>
            ///     Передаются все типы, выбрать не получится.
            /// </summary>
            All,
            /// <summary>
            ///     Изменился минимальный стоп лосс.
            /// </summary>
            MinStopLossChanged,
            InstrumentsActivationStatusChanged
        }
        #endregion

        /// <summary>
        /// All is the zero value, so an unassigned Type means all kinds of change.
        /// </summary>
        private ModificationType _type;
        [DataMember(Order = 4)] public ModificationType Type { get { return _type; } set { _type = value; } }
    }

    [DataContract(IsReference = false)]
    [Serializable]
    public sealed class NotificationUpdateDTO : NotificationBaseDTO
    {
        #region Types enum
        /// <summary>
        ///     Пояснительные тексты, выводимые после обновления системы. Критичность/тривиальность обновления.
        /// </summary>
        public enum UpdateType
        {
            Critical,
            Trivial
        }
        #endregion

        /// <summary>
        /// Critical is the zero value, so an update notification whose Type was never set is
        /// treated as critical.
        /// </summary>
        private UpdateType _type;
        [DataMember(Order = 4)] public UpdateType Type { get { return _type; } set { _type = value; } }
    }

    /// <summary>
    /// DTO котировки
    /// </summary>
    [DataContract()]
    [Serializable]
    public class QuoteDTO
    {
        #region Поля

        /// <summary>
        /// QuoteDTO has no data contract base, so Orders 4 to 9 only rank its own members relative
        /// to each other.
        /// </summary>
        private Guid _instrumentId;
        private DateTime _time;
        private PriceType _type;
        private double _price;
        private double _volume;
        private byte _identificator;

        #endregion

        #region Свойства

        /// <summary>
        /// Свойство идентификатор инструмента
        /// </summary>
        [DataMember(Order = 4)]
        public Guid InstrumentId
        {
            get { return _instrumentId; }
            set { _instrumentId = value; }
        }

        /// <summary>
        /// Свойство время котировки
        /// </summary>
        [DataMember(Order = 5)]
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// Свойство тип цены
        /// </summary>
        [DataMember(Order = 6)]
        public PriceType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Свойство цена
        /// </summary>
        [DataMember(Order = 7)]
        public double Price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// Свойство объём
        /// </summary>
        [DataMember(Order = 8)]
        public double Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        /// <summary>
        /// Свойство идентификатор
        /// </summary>
        [DataMember(Order = 9)]
        public byte Identificator
        {
            get { return _identificator; }
            set { _identificator = value; }
        }

        #endregion

        #region Пероопределенные методы

        public override string ToString()
        {
            // String.Format uses the current culture for the time and the two doubles, so the text
            // differs between machines; InstrumentId is not included. For example, Price 1.2345,
            // Volume 100000 and Identificator 3 end the line with "1.2345 100000 3" under a
            // culture with a dot separator.
            return String.Format("{0} {1} {2} {3} {4}", Time, Type, Price, Volume, Identificator);
        }

        #endregion
    }

    [DataContract()]
    [Serializable]
    public class PosProcessorResponseDTO
    {
        /// <summary>
        /// Both members use explicit Order 1 and 2, so GroupId is always written before AccountId.
        /// </summary>
        private Guid _groupId;
        /// <summary>
        /// GUID группы обработчиков позиций, который работает с этим счетом.
        /// </summary>
        [DataMember(Order = 1)]
        public Guid GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        private Guid _accountId;
        /// <summary>
        /// GUID счета.
        /// </summary>
        [DataMember(Order = 2)]
        public Guid AccountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }
    }

    [DataContract()]
    [Serializable]
    public sealed class LoginInfoDTO
    {
        /// <summary>
        /// Name sets lower-case element names, so the wire contract stays deviceId, login and
        /// password whatever the properties are called.
        /// </summary>
        [DataMember(Name = "deviceId", Order = 1)]
        [NotNullValidator]
        [StringLengthValidator(32, 32)]
        public string DeviceId { get; set; }

        /// <summary>
        /// The Enterprise Library validators act only when a validator is run over the object; then
        /// a null fails, DeviceId must be exactly 32 characters, Login 1 to 129 and Password 1 to
        /// 128.
        /// </summary>
        [DataMember(Name = "login", Order = 2)]
        [NotNullValidator]
        [StringLengthValidator(1, 129)]
        public string Login { get; set; }

        [DataMember(Name = "password", Order = 3)]
        [NotNullValidator]
        [StringLengthValidator(1, 128)]
        public string Password { get; set; }

        /// <summary>
        /// string.Equals on two strings compares ordinally and case-sensitively and treats two
        /// nulls as equal; other must not be null, which the public overload ensures before calling
        /// this.
        /// </summary>
        private bool Equals(LoginInfoDTO other)
        {
            return string.Equals(Login, other.Login) && string.Equals(Password, other.Password) && string.Equals(DeviceId, other.DeviceId);
        }

        public override bool Equals(object obj)
        {
            // Because the class is sealed, the is test accepts only LoginInfoDTO itself, so
            // a.Equals(b) and b.Equals(a) always agree.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is LoginInfoDTO && Equals((LoginInfoDTO)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiplications wrap instead of throwing in a checked build. Each
            // field is folded in by multiplying the running value by 397 and XOR-ing the next
            // string hash, with null counting as 0. These are the same three fields Equals
            // compares, so equal objects hash alike. The properties are settable, so an instance
            // must not change while it is a key in a dictionary or set.
            unchecked
            {
                var hashCode = (DeviceId != null ? DeviceId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Login != null ? Login.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
