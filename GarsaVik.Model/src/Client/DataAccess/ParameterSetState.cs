/*
 * Serializable snapshot of a parameter set: identity, name, description, creation date and
 * parameter states. ParameterSet produces it in GetState and rebuilds itself from it in SetState.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Model.Client.DataAccess
{
    [Serializable]
    [DataContract]
    public sealed class ParameterSetState
    {
        public ParameterSetState()
        {
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public ParameterState[] Parameters { get; set; }
    }
}
