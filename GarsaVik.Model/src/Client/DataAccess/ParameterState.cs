/*
 * Serializable key/value record for one program parameter, plus the descriptive fields of
 * IParameterState such as limits, mask, order, group and display text.
 */
using System;
using System.Runtime.Serialization;

using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Client.DataAccess
{
    [Serializable, DataContract]
    public class ParameterState: IParameterState
    {
        [DataMember]
        public String Key { get; set; }
        /// <summary>
        /// The current value is held as a string, while the default, limits and increment below are
        /// typed as object.
        /// </summary>
        [DataMember]
        public String Value { get; set; }
        #region IParameterDescription
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Object-typed members carry their runtime type in the payload. Primitives serialize as
        /// is, but other types would need to be known to the data-contract serializer.
        /// </summary>
        [DataMember]
        public object DefaultValue { get; set; }
        [DataMember]
        public Object MinValue { get; set; }

        [DataMember]
        public Object MaxValue { get; set; }
        [DataMember]
        public String Mask { get; set; }
        [DataMember]
        public Object Increment { get; set; }
        [DataMember]
        public Int32 Order { get; set; }

        [DataMember]
        public String GroupId { get; set; }
        [DataMember]
        public String Header { get; set; }
        [DataMember]
        public String Postfix { get; set; }
        [DataMember]
        public String TypeName { get; set; }
        [DataMember]
        public Boolean IsLot { get; set; }
        #endregion
    }
}
