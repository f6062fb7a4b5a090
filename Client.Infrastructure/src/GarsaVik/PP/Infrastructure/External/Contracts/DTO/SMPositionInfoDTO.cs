/*
 * Describes a single position as a data contract. No DataMember sets a Name, so each wire key is
 * the property name. Two computed read-only properties at the end are not DataMembers and are
 * never serialized. Unlike the account contracts, this type has no [Serializable] attribute.
 */
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    [DataContract]
    public class SMPositionInfoDTO
    {
        [DataMember(Order = 1)]
        public Guid PositionId { get; set; }

        [DataMember(Order = 2)]
        public Guid AccountId { get; set; }

        [DataMember(Order = 3)]
        public decimal Comission { get; set; }

        [DataMember(Order = 4)]
        public decimal OverNight { get; set; }

        [DataMember(Order = 5)]
        public int Number { get; set; }

        [DataMember(Order = 6)]
        public decimal Margin { get; set; }

        [DataMember(Order = 7)]
        public Guid TradeRuleID { get; set; }

        /// <summary>
        /// With the default EmitDefaultValue of true, this and the other nullable members are
        /// written as explicit nulls when unset rather than omitted.
        /// </summary>
        [DataMember(Order = 8)]
        public int? MagicNumber { get; set; }

        [DataMember(Order = 11)]
        public string AccountNumber { get; set; }

        [DataMember(Order = 12)]
        public double? OpenPrice { get; set; }

        [DataMember(Order = 13)]
        public double? ClosePrice { get; set; }

        [DataMember(Order = 14)]
        public decimal? OpenLots { get; set; }

        [DataMember(Order = 15)]
        public decimal? CloseLots { get; set; }

        [DataMember(Order = 16)]
        public byte[] Timestamp { get; set; }

        [DataMember(Order = 17)]
        public decimal? ComissionPaid { get; set; }

        [DataMember(Order = 18)]
        public decimal? TradeResult { get; set; }

        [DataMember(Order = 19)]
        public decimal? OverNightPaid { get; set; }

        [DataMember(Order = 20)]
        public bool IsPartialClosed { get; set; }

        [DataMember(Order = 21)]
        public ExecutionRuleEnumDTO ExecutionRule { get; set; }

        [DataMember(Order = 22)]
        public DateTime OpenTime { get; set; }

        [DataMember(Order = 23)]
        public DateTime? CloseTime { get; set; }

        [DataMember(Order = 24)]
        public string InstrumentName { get; set; }

        [DataMember(Order = 25)]
        public decimal Profit { get; set; }

        /// <summary>
        /// Looks up the enum member name for ExecutionRule. Enum.GetName returns null when the
        /// value matches no defined member, so the name can be null.
        /// </summary>
        public string ExecutionRuleName { get { return Enum.GetName(typeof(ExecutionRuleEnumDTO), ExecutionRule); } }

        /// <summary>
        /// Derives net lots as OpenLots minus CloseLots; for example, 2.0 opened and 0.5 closed
        /// gives 1.5. If either side is null, the result is null rather than treating the missing
        /// side as zero.
        /// </summary>
        public decimal? Lots
        {
            get
            {
                if (OpenLots.HasValue && CloseLots.HasValue)
                    return OpenLots.Value - CloseLots.Value;
                return null;
            }
        }
    }
}
