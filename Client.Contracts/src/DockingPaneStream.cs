/*
 * Defines ViewDockPosition, a flags enum that gives each dock position its own bit so that values
 * can be OR-ed together, next to an internal class whose static Instance stays null.
 */
using System;

namespace Client.Contracts {
    internal sealed class DockingPaneStream {
        internal static readonly DockingPaneStream Instance;
    }
}

namespace GarsaVik.Client.Contracts {
    [Flags]
    public enum ViewDockPosition {
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        Center = 16,
        ToolBar = 32,
        Divided = 64,
        Floating = 128,
        /// <summary>
        /// Document is another name for Center and adds no new bit.
        /// </summary>
        Document = Center
    }
}
