/*
 * Serializable record pairing an indicator's Id with an integer Index, both data-contract members
 * with public setters.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Model.Client.DataAccess
{
    [Serializable]
    [DataContract]
    public sealed class SelectedIndicatorState
    {
        public SelectedIndicatorState()
        {
        }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public Guid Id { get; set; }
    }
}
