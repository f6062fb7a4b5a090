using System.Runtime.Serialization;
using System;
using System.Globalization;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Запрос для отправки отчетов об ошибках
    /// </summary>
    [DataContract]
    [HasSelfValidation]
    public class ErrorReportDto
    {
        /// <summary>
        /// Время (UTC)
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// The wire carries Time as an invariant-culture string under "time", so the client's
        /// locale never changes how it is parsed.
        /// </summary>
        [DataMember(Order = 1, Name = "time")]
        private string TimeJson
        {
            get 
            { 
                // Written with the invariant format, so a value read back by the setter
                // round-trips unchanged, down to whole seconds.
                return Time.ToString(CultureInfo.InvariantCulture); 
            }
            set 
            { 
                // A value with an explicit offset or designator is converted to UTC; a value
                // without one is taken as UTC as is.
                Time = DateTime.SpecifyKind(DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal), DateTimeKind.Utc); 
            }
        }

        /// <summary>
        /// Заголовок
        /// </summary>
        [DataMember(Order = 2, Name = "caption")]
        [StringLengthValidator(1, 255)]
        [IgnoreNulls]
        public string Caption { get; set; }

        /// <summary>
        /// Сообщение, которое увидел пользователь
        /// </summary>
        [DataMember(Order = 3, Name = "userText")]
        [StringLengthValidator(0, 4000)]
        [IgnoreNulls]
        public string UserText { get; set; }

        /// <summary>
        /// Стек вызовов в момент ошибки
        /// </summary>
        [DataMember(Order = 4, Name = "stackTrace")]
        [IgnoreNulls]
        [StringLengthValidator(0, 4000)]
        public string StackTrace { get; set; }

        /// <summary>
        /// Версия операционной системы
        /// </summary>
        [DataMember(Order = 5, Name = "osVersion")]
        [IgnoreNulls]
        [StringLengthValidator(1, 55)]
        public string OSVersion { get; set; }

        /// <summary>
        /// Тип устройства
        /// </summary>
        [DataMember(Order = 6, Name = "deviceType")]
        [IgnoreNulls]
        [StringLengthValidator(1, 55)]
        public string DeviceType { get; set; }

        /// <summary>
        /// Приоритет (от 0 до 3)
        /// </summary>
        [DataMember(Order = 7, Name = "priority")]
        [RangeValidator(0, RangeBoundaryType.Inclusive, 3, RangeBoundaryType.Inclusive)]
        public int Priority { get; set; }

        /// <summary>
        /// Дополнительное поле
        /// </summary>
        [DataMember(Order = 8, Name = "hResult")]
        public int HResult { get; set; }

        /// <summary>
        /// Версия клиентского приложения
        /// </summary>
        [DataMember(Order = 9, Name = "clientVersion")]
        [IgnoreNulls]
        [StringLengthValidator(1, 55)]
        public string ClientVersion { get; set; }

        /// <summary>
        /// Runs together with the attribute validators; it only adds failures for non-ASCII
        /// OSVersion or DeviceType, with an empty message.
        /// </summary>
        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            if (!IsAscii(OSVersion))
                validationResults.AddResult(new ValidationResult("", this, "OSVersion", null, null));
            if (!IsAscii(DeviceType))
                validationResults.AddResult(new ValidationResult("", this, "DeviceType", null, null));
        }

        private static bool IsAscii(string value)
        {
            // Null counts as ASCII to match IgnoreNulls. A string is ASCII only when each char
            // takes one UTF-8 byte, e.g. "iOS 7" gives 5 bytes for 5 chars, while "é" gives 2 for
            // 1.
            return value == null || Encoding.UTF8.GetByteCount(value) == value.Length;
        }
    }
}
