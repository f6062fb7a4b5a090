/*
 * Wraps an index range and the values over it as a protobuf contract that also supports .NET
 * binary serialization. GetObjectData writes the protobuf form into the SerializationInfo, and the
 * private constructor merges it back into the properties.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using GarsaVik.Model.Client.MarketData;
using ProtoBuf;

namespace GarsaVik.Model.Client.Chart
{
    [ProtoContract]
    [Serializable]
    public sealed class SeriesRange<T> : ISerializable
    {
        public SeriesRange(IndexRange range, T[] values)
        {
            Range = range;
            Values = values;
        }

        [SecuritySafeCritical]
        private SeriesRange(SerializationInfo info, StreamingContext context)
        {
            // The assert stops permission checks from walking past this frame while the serializer
            // runs; RevertAssert ends it before returning.
            new PermissionSet(PermissionState.Unrestricted).Assert();
            Serializer.Merge(info, this);
            CodeAccessPermission.RevertAssert();
        }

        [ProtoMember(1)]
        public IndexRange Range { get; private set; }

        [ProtoMember(2)]
        public T[] Values { get; private set; }

        [SecurityCritical]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            new PermissionSet(PermissionState.Unrestricted).Assert();
            Serializer.Serialize(info, this);
            CodeAccessPermission.RevertAssert();
        }
    }
}
