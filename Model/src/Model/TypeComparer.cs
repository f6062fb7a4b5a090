/*
 * Compares two Type values with ==, so two nulls count as equal and null against a type does not.
 */
using System;

namespace Model
{
    internal sealed class TypeComparer
    {
        internal static bool AreEqual(Type left, Type right)
        {
            return left == right;
        }
    }
}
