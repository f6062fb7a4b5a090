/*
 * Chooses which bar price an indicator reads; per the Description texts the last three combine
 * prices, so Typical with High 12, Low 8 and Close 10 gives (12+8+10)/3 = 10.
 */
using GarsaVik.Model.Metadata;
using System.ComponentModel;

namespace GarsaVik.Model.Programming.Indicators
{
    public enum PriceMode
    {
        [Description("Close")]        
        Close,
        [Description("Open")]     
        Open,
        [Description("High")]        
        High,
        [Description("Low")]     
        Low,
        [Description("Median price (HL/2)")]        
        Median,
        [Description("Typical price (HLC/3)")]        
        Typical,
        [Description("Weighted price (HLCC/4)")]        
        Weighted
    }
}
