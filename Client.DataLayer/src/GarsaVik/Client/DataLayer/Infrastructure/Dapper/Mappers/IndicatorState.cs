/*
 * Legacy indicator entry inside ChartStateOld. Its identifiers, parameters, levels and scales
 * already use the DataAccess model types, so ChartStateMapper copies them straight across. Only
 * the series, which are legacy SeriesState entries, go through ConvertSeriesState.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Client.DataLayer.Infrastructure.Dapper.Mappers
{
    [DataContract]
    public sealed class IndicatorState
    {
        private Guid indicatorInfoId;
        private Guid indicatorSectionId;
        /// <summary>
        /// Each element is converted by ChartStateMapper.ConvertSeriesState. A null array makes
        /// that conversion throw, which leads to the header-only fallback state.
        /// </summary>
        private SeriesState[] series;
        /// <summary>
        /// After loading, each TypeName here has its old namespace prefix rewritten by
        /// FixParameterTypeNames.
        /// </summary>
        private GarsaVik.Model.Client.DataAccess.ParameterState[] parameters;
        private GarsaVik.Model.Client.DataAccess.IndicatorLevelState[] indicatorLevels;
        private GarsaVik.Model.Client.DataAccess.IndicatorScaleState indicatorScales;

        [DataMember]
        public System.Guid IndicatorInfoId
        {
            get { return this.indicatorInfoId; }
            set { this.indicatorInfoId = value; }
        }

        [DataMember]
        public System.Guid IndicatorSectionId
        {
            get { return this.indicatorSectionId; }
            set { this.indicatorSectionId = value; }
        }

        [DataMember]
        public SeriesState[] Series
        {
            get { return this.series; }
            set { this.series = value; }
        }

        [DataMember]
        public GarsaVik.Model.Client.DataAccess.ParameterState[] Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        [DataMember]
        public GarsaVik.Model.Client.DataAccess.IndicatorLevelState[] IndicatorLevels
        {
            get { return this.indicatorLevels; }
            set { this.indicatorLevels = value; }
        }

        [DataMember]
        public GarsaVik.Model.Client.DataAccess.IndicatorScaleState IndicatorScales
        {
            get { return this.indicatorScales; }
            set { this.indicatorScales = value; }
        }
    }
}
