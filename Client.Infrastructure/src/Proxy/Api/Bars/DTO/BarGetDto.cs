/*
 * Describes a request for the bars of one instrument, with a bar period limited to enum values 1
 * to 6 and either an explicit start/end pair or an array of date ranges. Dates travel as
 * invariant-culture strings through private properties. The self-validation method, run by the
 * Enterprise Library validator, rejects an empty instrument id by adding a result and throwing.
 * Otherwise it reports date-order errors as validation results without throwing.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.AccessControl;

    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    using Proxy.Api.Bars.Enum;
    using Proxy.Api.Common;

    [DataContract]
    [HasSelfValidation]
    public sealed class BarGetDto
    {
        [DataMember(IsRequired = true, Name = "financialInstrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(IsRequired = true, Name = "timecount", Order = 2)]
        public uint TimeCount { get; set; }

        /// <summary>
        /// The bounds are strings parsed against the BarPeriod type, so the check compares
        /// underlying enum values 1 through 6 inclusive.
        /// </summary>
        [DataMember(IsRequired = true, Name = "timeframe", Order = 3)]
        [RangeValidator(typeof(BarPeriod), "1", RangeBoundaryType.Inclusive, "6", RangeBoundaryType.Inclusive)]
        public BarPeriod TimeFrame { get; set; }

        [DataMember(IsRequired = true, Name = "range", Order = 4)]
        public DateTimeRangeDto[] DateTimeRange { get; set; }

        [DataMember(IsRequired = true, Name = "dateStart", Order = 5)]
        private string DateStartJson
        {
            get { return DateStart.ToString(CultureInfo.InvariantCulture); }
            set { DateStart = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        public DateTime DateStart { get; set; }

        [DataMember(IsRequired = true, Name = "dateEnd", Order = 6)]
        private string DateEndJson
        {
            get { return DateEnd.ToString(CultureInfo.InvariantCulture); }
            set { DateEnd = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        public DateTime DateEnd { get; set; }

        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            if (InstrumentId == Guid.Empty)
            {
                // The result is added to the passed collection, and then the throw ends
                // validation, so no date checks run for this request.
                validationResults.AddResult(new ValidationResult(string.Empty, this, "ParameterInvalid", null, null));

                throw new RestProxyException { ErrorCode = ErrorCode.InstrumentNotFound };
            }

            // If both dates are set, only the start/end order is checked and the range array is
            // ignored; with either date unset (MinValue), the range array is required instead.
            if (DateEnd != DateTime.MinValue && DateStart != DateTime.MinValue)
            {
                // Equal dates pass; only a start strictly later than the end is reported.
                if (DateStart > DateEnd)
                {
                    validationResults.AddResult(new ValidationResult(string.Empty, this, "DateEndMustBeGreaterThanDateStart", null, null));
                }
            }
            else
            {
                if (DateTimeRange == null)
                {
                    validationResults.AddResult(new ValidationResult(string.Empty, this, "RangeMustNotBeNull", null, null));
                }
                else
                {
                    // Each reversed range yields its own result, with its index inside the message
                    // key; for example, a reversed range at index 2 gives
                    // DateRange2DateEndMustBeGreaterThanDateStart. An empty array reports nothing.
                    for (int i = 0; i < DateTimeRange.Length; ++i)
                    {
                        DateTimeRangeDto dateTimeRange = DateTimeRange[i];
                        if (dateTimeRange.DateStart > dateTimeRange.DateEnd)
                        {
                            validationResults.AddResult(new ValidationResult(string.Empty, this, $"{"DateRange"}{i}{"DateEndMustBeGreaterThanDateStart"}", null, null));
                        }
                    }
                }
            }
        }
    }
}
