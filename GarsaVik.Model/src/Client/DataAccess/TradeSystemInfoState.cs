/*
 * Serializable record describing a trade system definition. It holds its own Guid and a parent
 * Guid, the type to load as assembly and type name strings, and arrays of parameter, parameter set
 * and group state.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Model.Client.DataAccess
{
    [Serializable, DataContract]
    public sealed class TradeSystemInfoState
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public Guid ParentId { get; set; }
        [DataMember]
        public Boolean IsStandard { get; set; }            

        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// Kept as strings, so the record can be written and read without loading the assembly.
        /// </summary>
        [DataMember]
        public String TypeAssemblyName { get; set; }
        [DataMember]
        public String TypeName { get; set; }

        [DataMember]
        public ParameterState[] Parameters { get; set; }

        [DataMember]
        public ParameterSetState[] ParameterSets { get; set; }

        [DataMember]
        public ParametersGroupState[] ParametersGroups { get; set; }
    }
}
