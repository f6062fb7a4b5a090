using System;
using Client.Contracts;

namespace Client.UIX
{
    /// <summary>
    /// Represents the event args for the EmulatorListChanged event.
    /// </summary>
    internal class EmulatorListChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards. A null passed in is kept as
        /// is.
        /// </summary>
        private IViewFactory m_Settings;

        /// <summary>
        /// Creates a new object of type <see cref="EmulatorListChangedEventArgs"/>.
        /// </summary>
        /// <param name="settings">The settings</param>
        public EmulatorListChangedEventArgs(IViewFactory settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Gets the related settings.
        /// </summary>
        public IViewFactory Settings
        {
            get { return m_Settings; }
            private set { m_Settings = value; }
        }
    }
}
