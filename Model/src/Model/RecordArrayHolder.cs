/*
 * Static Instrument-array slot shared across the process; it stays null until assigned.
 */
using System.ComponentModel.Composition;

namespace Model
{
    internal sealed class RecordArrayHolder
    {
        internal static Instrument[] Records;
    }
}
