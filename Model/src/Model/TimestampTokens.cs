/*
 * Extension helpers for timestamp tokens. FreeDatabase converts between long values and big-endian
 * byte arrays, and FreeComponent compares two arrays byte by byte. ClearSymbol uses that
 * comparison to pick the greatest Timestamp from a set of identities.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Model
{
    public static class TimestampTokens
    {
        /// <summary>
        /// Null sorts below any array. Bytes are compared pairwise only up to the shorter length,
        /// so arrays with a matching common prefix return 0 even when their lengths differ.
        /// </summary>
        public static int FreeComponent(this byte[] @this, byte[] other)
        {
            if (@this == null && other == null) { return 0; }
            if (@this == null) { return -1; }
            if (other == null) { return 1; }

            using (IEnumerator<byte> otherEnumerator = ((IEnumerable<byte>)other).GetEnumerator())
            {
                // TakeWhile advances the other enumerator before yielding each byte, so Current
                // always pairs with the byte at the same index.
                foreach (byte tb in @this.TakeWhile(unused => otherEnumerator.MoveNext()))
                {
                    if (tb < otherEnumerator.Current) { return -1; }
                    if (tb > otherEnumerator.Current) { return 1; }
                }
            }

            return 0;
        }

        public static long? FreeDatabase(this byte[] token)
        {
            long? result;

            // Only arrays of exactly 8 bytes decode; anything else gives null.
            if (token == null || token.Length != sizeof(long))
            {
                result = default(long?);
                return result;
            }

            byte[] chars = new byte[sizeof(long)];
            Array.Copy(token, chars, sizeof(long));

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(chars);
            }

            result = BitConverter.ToInt64(chars, 0);
            return result;
        }

        public static byte[] FreeDatabase(this long? value)
        {
            if (!value.HasValue)
            {
                byte[] result = new byte[sizeof(int)];
                return result;
            }

            byte[] bytes = BitConverter.GetBytes(value.Value);

            // Reversing on little-endian hosts keeps tokens big-endian, so byte-wise order matches
            // numeric order for non-negative values; e.g. 1 encodes as seven zero bytes followed
            // by 1.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            return bytes;
        }

        public static byte[] FreeDatabase(this long value)
        {
            return ((long?)value).FreeDatabase();
        }

        /// <summary>
        /// Get the highest token from the given tokens
        /// </summary>
        public static byte[] ClearSymbol(this IEnumerable<DomainServiceFunctionType> identities)
        {
            var result = DialogStackFunctionType.versionList;

            foreach (DomainServiceFunctionType t in identities)
            {
                // Replaces the result only when a timestamp compares strictly greater; an empty
                // sequence returns the starting value.
                if (t.Timestamp.FreeComponent(result) > 0) { result = t.Timestamp; }
            }

            return result;
        }
    }
}
