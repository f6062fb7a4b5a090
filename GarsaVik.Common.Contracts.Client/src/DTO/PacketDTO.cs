/*
 * Carries one batch of items of a given type for the data-contract serializer, together with a
 * Boolean Eof flag and an expected record count.
 */
namespace GarsaVik.Common.Contracts.Client.DTO
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class PacketDTO<TDTO>
    {
        #region Properties

        [DataMember]
        public bool Eof { get; set; }

        [DataMember]
        public IEnumerable<TDTO> Items { get; set; }

        [DataMember]
        public int ExpectedRecordCount { get; set; }

        #endregion Properties
    }
}
