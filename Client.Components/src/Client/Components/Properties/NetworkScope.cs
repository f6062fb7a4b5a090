namespace Client.Components.Properties
{
    /// <summary>
    /// The part's settings texts (NetworkScope.resx).
    /// </summary>
    internal static class NetworkScope
    {
        private static readonly global::System.Resources.ResourceManager resourceMan =
            new global::System.Resources.ResourceManager("Client.Components.Properties.NetworkScope", typeof(NetworkScope).Assembly);

        /// <summary>
        /// The caption of the programming workspace's main pane.
        /// </summary>
        internal static string ProgramSettings_MainPane_Programming
        {
            get { return resourceMan.GetString("ProgramSettings_MainPane_Programming"); }
        }
    }
}
