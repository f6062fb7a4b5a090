/*
 * Static Instrument slot shared across the process; it stays null until assigned.
 */
namespace Model
{
    internal sealed class RecordHolder
    {
        internal static Instrument Record;
    }
}
