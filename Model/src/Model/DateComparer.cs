/*
 * Returns true only when left is strictly earlier than right; equal times give false.
 */
using System;

namespace Model
{
    internal sealed class DateComparer
    {
        internal static bool IsEarlier(DateTime left, DateTime right)
        {
            return left < right;
        }
    }
}
