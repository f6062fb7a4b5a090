/*
 * Request to change a pending order's lot, stop loss, take profit, expiry, deviation, asked price
 * and comment, optionally tagged with a trade system and session. Every check comes from an
 * Enterprise Library validator attribute, since the class has no self-validation method, and
 * PositionId and the trade system fields carry no validator.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    [DataContract]
    public class OrderPendingModifyInputDTO
    {
        [DataMember(Order = 1, Name = "positionId")]
        public Guid PositionId { get; set; }

        [DataMember(Order = 2, Name = "orderLot")]
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Exclusive, "1000000", RangeBoundaryType.Inclusive)]
        public decimal OrderLot { get; set; }

        [DataMember(Order = 3, Name = "stopLoss")]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000d, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public double? PositionStopLoss { get; set; }

        [DataMember(Order = 4, Name = "takeProfit")]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000d, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public double? PositionTakeProfit { get; set; }

        [DataMember(Order = 5, Name = "orderExpiresAt")]
        [RelativeDateTimeValidator(-1, DateTimeUnit.Year, RangeBoundaryType.Inclusive, 1000, DateTimeUnit.Year, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public DateTime? OrderExpiresAt { get; set; }

        [DataMember(Order = 6, Name = "deviation")]
        [RangeValidator(-1, RangeBoundaryType.Inclusive, 1000, RangeBoundaryType.Inclusive)]
        public int OrderDeviation { get; set; }

        [DataMember(Order = 7, Name = "orderAskedPrice")]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000d, RangeBoundaryType.Inclusive)]
        public double OrderAskedPrice { get; set; }

        [DataMember(Order = 8, Name = "comment")]
        [IgnoreNulls]
        [StringLengthValidator(0, 160)]
        public string OrderComment { get; set; }

        [DataMember(Order = 9, Name = "tradesystemId")]
        public Guid? TradeSystemId { get; set; }

        [DataMember(Order = 10, Name = "tradesystemSessionId")]
        public Guid? TradeSystemSessionId { get; set; }

    }
}
