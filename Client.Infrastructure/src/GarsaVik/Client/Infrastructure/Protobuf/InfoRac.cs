/*
 * Protobuf contract carrying one timestamp as field 1, read back by ProtobufOperations as a rating
 * creation time.
 */
using System;
using ProtoBuf;

namespace GarsaVik.Client.Infrastructure.Protobuf
{
    [ProtoContract]
    public class InfoRac
    {
        private DateTime creationDate;

        [ProtoMember(1)]
        public DateTime CreationDate
        {
            get { return creationDate; }
            set { creationDate = value; }
        }
    }
}
