/*
 * Serializable records describing an indicator definition. Each record holds its identity, the
 * type to load (as assembly and type name strings), its display range and precision, and nested
 * state arrays for series, parameters, levels, scales, parameter sets and groups.
 */
using System;
using System.Runtime.Serialization;

using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// With DataContract, only the properties marked DataMember are written by data-contract
    /// serializers. Serializable covers binary serialization.
    /// </summary>
    [Serializable, DataContract]
    public sealed class IndicatorInfoState
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public Boolean IsStandard { get; set; }

        /// <summary>
        /// The type is kept as two strings rather than a Type, so the record can be serialized
        /// without loading the assembly.
        /// </summary>
        [DataMember]
        public String TypeAssemblyName { get; set; }
        [DataMember]
        public String TypeName { get; set; }

        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public String Description { get; set; }
        [DataMember]
        public String Version { get; set; }

        [DataMember]
        public IndicatorLocation Location { get; set; }

        [DataMember]
        public Boolean LevelsAllowed { get; set; }

        [DataMember]
        public Double MinValue { get; set; }

        [DataMember]
        public Double MaxValue { get; set; }

        [DataMember]
        public Int32 Precision { get; set; }

        /// <summary>
        /// Data-contract deserialization does not run constructors or initializers, so an array
        /// absent from the payload stays null.
        /// </summary>
        [DataMember]
        public SeriesState[] Series { get; set; }

        [DataMember]
        public ParameterState[] Parameters { get; set; }

        [DataMember]
        public IndicatorLevelState[] IndicatorLevels { get; set; }

        [DataMember]
        public IndicatorScaleState IndicatorScales { get; set; }

        [DataMember]
        public ParameterSetState[] ParameterSets { get; set; }

        [DataMember]
        public ParametersGroupState[] ParametersGroups { get; set; }

    }

    /// <summary>
    /// One horizontal level of an indicator, a name paired with a value. Unlike the other state
    /// classes it is not sealed.
    /// </summary>
    [Serializable, DataContract]
    public class IndicatorLevelState
    {
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public double Value { get; set; }
    }
}
