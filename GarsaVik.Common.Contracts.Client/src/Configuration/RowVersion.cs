/*
 * Wraps a row version byte array and gives it equality and ordering. Equals and the instance
 * CompareTo both defer to the static CompareTo, which compares bytes pairwise from the start and
 * stops at the end of the shorter array. The operators route through object.Equals into the typed
 * Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Configuration
{
    /// <summary>
    /// Row version (timestamp for optimistic lock)
    /// </summary>
    [DataContract]
    public class RowVersion : IEquatable<RowVersion>, IComparable<RowVersion>
    {
        [DataMember]
        public byte[] Timestamp { get; set; }

        public bool Equals(RowVersion other)
        {
            if (ReferenceEquals(null, other)) return false;
            return ReferenceEquals(this, other) || CompareTo(other.Timestamp, Timestamp) == 0;
        }

        public int CompareTo(RowVersion other)
        {
            if (other == null) throw new ArgumentNullException("other");

            return CompareTo(Timestamp, other.Timestamp);
        }

        /// <summary>
        /// Null sorts before any array. For example, {1,2} against {1,3} gives -1 at the second
        /// byte, and {1,2} against {1,2,5} gives 0 because the loop ends with the first array.
        /// </summary>
        public static int CompareTo(byte[] thisTimestamp, byte[] otherTimestamp)
        {
            if (thisTimestamp == null && otherTimestamp == null) return 0;
            if (thisTimestamp == null) return -1;
            if (otherTimestamp == null) return 1;

            IEnumerator<byte> otherEnum = ((IEnumerable<byte>)otherTimestamp).GetEnumerator();

            // The TakeWhile predicate ignores its argument and advances otherEnum, so Current
            // lines up with thisEl and iteration stops when either array runs out.
            foreach (byte thisEl in thisTimestamp.TakeWhile(nextElement => otherEnum.MoveNext()))
            {
                if (thisEl < otherEnum.Current)
                    return -1;

                if (thisEl > otherEnum.Current)
                    return 1;
            }
            return 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RowVersion);
        }

        public override int GetHashCode()
        {
            // Equals treats arrays that match over the shorter length as equal (an empty array
            // matches any other), so every non-null timestamp must share one hash code.
            return Timestamp != null ? 1 : 0;
        }


        /// <summary>
        /// object.Equals returns true for two nulls and false for a single null before it calls
        /// Equals(RowVersion).
        /// </summary>
        public static bool operator ==(RowVersion left, RowVersion right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RowVersion left, RowVersion right)
        {
            return !Equals(left, right);
        }
    }
}
