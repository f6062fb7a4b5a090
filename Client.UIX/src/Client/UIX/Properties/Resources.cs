namespace Client.UIX.Properties
{
    /// <summary>
    /// Texts of the update service's log.
    /// </summary>
    internal static class Resources
    {
        public const string Connecting = "Connecting";
    }
}
