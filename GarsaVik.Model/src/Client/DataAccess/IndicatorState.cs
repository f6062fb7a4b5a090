/*
 * Serializable record of one indicator instance on a chart. It points by Guid to an indicator
 * definition and a section, and carries its own copies of series, parameters, levels, scales and
 * groups plus the period it was computed on.
 */
using System;
using System.Runtime.Serialization;

using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Client.DataAccess
{
    [Serializable, DataContract]
    public sealed class IndicatorState
    {
        [DataMember]
        public Guid IndicatorInfoId { get; set; }
        [DataMember]
        public Guid IndicatorSectionId { get; set; }

        [DataMember]
        public SeriesState[] Series { get; set; }

        [DataMember]
        public ParameterState[] Parameters { get; set; }

        [DataMember]
        public IndicatorLevelState[] IndicatorLevels { get; set; }

        [DataMember]
        public IndicatorScaleState IndicatorScales { get; set; }

        /// <summary>
        /// The period is stored as two plain integers rather than a Period object, with PeriodCount
        /// holding the multiplier.
        /// </summary>
        [DataMember]
        public Int32 Period { get; set; }

        [DataMember]
        public Int32 PeriodCount { get; set; }

        [DataMember]
        public ParametersGroupState[] ParametersGroups { get; set; }
    }
}
