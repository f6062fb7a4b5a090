using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Отчет об ошибке клиента
    /// </summary>
    [DataContract]
    [HasSelfValidation]
    public class ErrorReportDto
    {
// ReSharper disable once EmptyConstructor
		/// <summary>
        /// Конструктор для десериализации
        /// </summary>
        public ErrorReportDto()
        {
        }

        /// <summary>
        /// Время фиксации ошибки
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Время фиксации ошибки для json
        /// </summary>
        [DataMember(Name = "time", Order = 1)]
        private string TimeJson
        {
            // Written with the invariant culture so the text does not depend on the client's
            // regional settings; the reading side parses it back with the same culture.
            get { return Time.ToString(CultureInfo.InvariantCulture); }
            // A value with an explicit offset or designator is converted to UTC; a value without
            // one is taken as UTC as is, so callers always get a Utc DateTime back from the wire.
            set { Time = DateTime.SpecifyKind(DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal), DateTimeKind.Utc); }
        }

        /// <summary>
        /// Строка краткого описания ошибки
        /// </summary>
        [DataMember(Name = "caption", Order = 2)]
        [IgnoreNulls]
        [StringLengthValidator(1, 255)]
        public string Caption { get; set; }

        /// <summary>
        /// Полный текст ошибки
        /// </summary>
        [DataMember(Name = "userText", Order = 3)]
        [IgnoreNulls]
        [StringLengthValidator(0, 4000)]
        public string UserText { get; set; }

        /// <summary>
        /// Стек вызова процедур
        /// </summary>
        [DataMember(Name = "stackTrace", Order = 4)]
        [IgnoreNulls]
        [StringLengthValidator(0, 4000)]
        public string StackTrace { get; set; }

        /// <summary>
        /// Версия операционной системы
        /// </summary>
        [DataMember(Name = "osVersion", Order = 5)]
        [IgnoreNulls]
        [StringLengthValidator(1, 55)]
        public string OSVersion { get; set; }

        /// <summary>
        /// Тип устройства
        /// </summary>
		[DataMember(Name = "deviceType", Order = 6)]
        [IgnoreNulls]
        [StringLengthValidator(1, 55)]
        public string DeviceType { get; set; }

        /// <summary>
        /// Приоритет:
        /// 0 - DEBUG
        /// 1 - INFO
        /// 2 - WARN
        /// 3 - ERROR
        /// </summary>
        [DataMember(Name = "priority", Order = 7)]
        [RangeValidator(0, RangeBoundaryType.Inclusive, 3, RangeBoundaryType.Inclusive)]
        public int Priority { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [DataMember(Name = "hResult", Order = 8)]
        public int HResult { get; set; }

        /// <summary>
        /// Номер версии клинта 
        /// </summary>
        [DataMember(Name = "clientVersion", Order = 9)]
        [IgnoreNulls]
        [StringLengthValidator(1, 55)]
        public string ClientVersion { get; set; }
        
        /// <summary>
        /// Runs alongside the attribute validators; a null OSVersion or DeviceType passes here
        /// because IgnoreNulls already lets nulls through.
        /// </summary>
        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            // Any character outside ASCII in the OS version adds a validation result for that
            // property.
            if (!IsAscii(OSVersion))
                validationResults.AddResult(new ValidationResult(string.Empty, this, "OSVersion", null, null)
                    );

            if (!IsAscii(DeviceType))
                validationResults.AddResult(new ValidationResult(string.Empty, this, "DeviceType", null, null)
                    );           
        }


        private static bool IsAscii(string value)
        {
            // UTF-8 uses one byte per character only for code points below 128, so a byte count
            // equal to the length means every character is ASCII. Null counts as ASCII.
            return value == null || Encoding.UTF8.GetByteCount(value) == value.Length;
        }
    }
}
