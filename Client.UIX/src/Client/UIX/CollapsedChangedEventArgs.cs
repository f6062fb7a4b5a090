/*
 * Carries one collapsed-or-expanded flag as event data, set in the constructor and read-only to
 * handlers.
 */
using System;

namespace Client.UIX
{
    public sealed class CollapsedChangedEventArgs : EventArgs
    {
        bool _isCollapsed;
        /// <summary>
        /// The versionList argument becomes IsCollapsed unchanged.
        /// </summary>
        public CollapsedChangedEventArgs(bool versionList)
        {
            this.IsCollapsed = versionList;
        }

        public bool IsCollapsed
        {
            get { return _isCollapsed; }
            private set { _isCollapsed = value; }
        }

    }
}
