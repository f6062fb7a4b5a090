/*
 * Pairs a decimal balance boundary with an integer leverage, serialized as "balanceBoundary" then
 * "leverageBoundary".
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public class MultiStageLeverageDTO
    {
        [DataMember(Name="balanceBoundary", Order=1)]
        public decimal BalanceBoundary { get; set; }

        [DataMember(Name="leverageBoundary", Order=2)]
        public int LeverageBoundary { get; set; }
    }
}
