/*
 * Carries two bar messages. BarBuildDto is a request naming an instrument, a count and a period.
 * Enterprise Library validation checks the period with a range validator and the instrument id
 * with the Validation method. BarChangedDto describes a changed time interval. Its dates travel as
 * invariant-culture strings through private data-member properties, which parse into DateMin and
 * DateMax and format them back.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Proxy.Api.Bars.Enum;
using Proxy.Api.Common;

namespace Proxy.Api.Bars.DTO
{
    [DataContract]
    [HasSelfValidation]
    public sealed class BarBuildDto
    {
        [DataMember(Name = "financialInstrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(Name = "timecount", Order = 2)]
        public uint TimeCount { get; set; }

        [DataMember(Name = "timeframe", Order = 3)]
        [RangeValidator(typeof (BarPeriod), "1", RangeBoundaryType.Inclusive, "6", RangeBoundaryType.Inclusive)]
        public BarPeriod TimeFrame { get; set; }

        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            // An unset Guid counts as no instrument: the failure is recorded and then thrown, so
            // validation stops here with an exception instead of just returning an invalid result.
            var isEmpty = InstrumentId == Guid.Empty;
            if (isEmpty)
            {
                validationResults.AddResult(new ValidationResult(String.Empty, this, "InstrumentId", null, null)
                    );

                throw new RestProxyException
                {
                    ErrorCode = ErrorCode.InstrumentNotFound
                };
            }
        }
    }



    [DataContract]
    public sealed class BarChangedDto
    {
        [DataMember(Name = "financialInstrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(Name = "timestamp", Order = 2)]
        public long Timestamp { get; set; }

        [DataMember(Name = "dateStart", Order = 3)]
        private string DateStartJson
        {
            // The invariant general format writes month/day/year and the time to whole seconds, so
            // fractions of a second and the DateTimeKind are not carried across.
            get { return DateMin.ToString(CultureInfo.InvariantCulture); }
            set { DateMin = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }


        /// <summary>
        /// This is not a data member, so it reaches the wire only through DateStartJson.
        /// </summary>
        public DateTime DateMin { get; set; } //Минимальная граница интервала во времени

        [DataMember(Name = "dateEnd", Order = 4)]
        private string DateEndJson
        {
            get { return DateMax.ToString(CultureInfo.InvariantCulture); }
            set { DateMax = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }


        public DateTime DateMax { get; set; } //Максимальная граница интервала во времени

        [DataMember(Name = "timeframe", Order = 5)]
        public BarPeriod TimeFrame { get; set; }


        /// <summary>
        /// This is not a data member, so it is neither sent nor received.
        /// </summary>
        public bool IsFake { get; set; }
    }
}
