/*
 * Describes one bar request for several instruments, with a bar period limited to enum values 1 to
 * 6, a bar count and an end date sent as an invariant-culture string. Its self-validation checks
 * only the instrument ids: the first empty id adds a result and throws, so later ids are never
 * examined.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    using Proxy.Api.Bars.Enum;
    using Proxy.Api.Common;

    [DataContract]
    [HasSelfValidation]
    public sealed class BarGetMobileDto
    {
        [DataMember(IsRequired = true, Name = "financialInstrumentIds", Order = 1)]
        public Guid[] InstrumentIds { get; set; }

        [DataMember(IsRequired = true, Name = "timecount", Order = 2)]
        public uint TimeCount { get; set; }

        [DataMember(IsRequired = true, Name = "timeframe", Order = 3)]
        [RangeValidator(
            typeof(BarPeriod),
            "1",
            RangeBoundaryType.Inclusive,
            "6",
            RangeBoundaryType.Inclusive)]
        public BarPeriod TimeFrame { get; set; }

        /// <summary>
        /// Unlike TimeCount, this count is signed, and nothing here checks it for zero or negative
        /// values.
        /// </summary>
        [DataMember(IsRequired = true, Name = "barCount", Order = 4)]
        public int NumberOfBars { get; set; }

        [DataMember(IsRequired = true, Name = "dateEnd", Order = 5)]
        private string DateEndJson
        {
            get { return this.DateEnd.ToString(CultureInfo.InvariantCulture); }
            set { this.DateEnd = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        public DateTime DateEnd { get; set; }

        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            // The id array must be non-null here; an empty array passes with no results.
            foreach (Guid instrumentID in InstrumentIds)
            {
                if (instrumentID == Guid.Empty)
                {
                    validationResults.AddResult(new ValidationResult(string.Empty, this, "ParameterInvalid", null, null));

                    throw new RestProxyException { ErrorCode = ErrorCode.InstrumentNotFound };
                }
            }
        }
    }
}
