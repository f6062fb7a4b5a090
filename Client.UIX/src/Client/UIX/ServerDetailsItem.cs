using System;
using System.Windows.Input;

namespace Client.UIX
{
    /// <summary>
    /// Represents the server details in the UI.
    /// </summary>
    internal class ServerDetailsItem
    {
        /// <summary>
        /// Plain data holder with no change notification, so bindings do not see later changes.
        /// </summary>
        public Uri Uri { get; set; }
        public String Version { get; set; }
        public ICommand UpdateCommand { get; set; }
    }
}
