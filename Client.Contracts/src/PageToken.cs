/*
 * Unwraps a nullable GridSortInfo passed by reference, and defines combinable modifier-key flags
 * for chart mouse events.
 */
using System;

namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class PageToken {
        internal static readonly PageToken Instance;

        internal static GarsaVik.Client.Contracts.Settings.Models.GridSortInfo FreeDatabase(ref GarsaVik.Client.Contracts.Settings.Models.GridSortInfo? versionList)
        {
            // A null input yields the struct's default value instead of throwing.
            return versionList.GetValueOrDefault();
        }
    }
}

namespace GarsaVik.Client.Contracts.Chart {
    [Flags]
    public enum EventMouseKey {
        None = 0,
        Alt = 1,
        Ctrl = 2,
        /// <summary>
        /// LShift is 8 and RShift is 4, so Ctrl plus LShift gives 10.
        /// </summary>
        LShift = 8,
        RShift = 4
    }
}
