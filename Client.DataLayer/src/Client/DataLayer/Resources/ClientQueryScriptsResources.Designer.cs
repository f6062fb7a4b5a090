namespace Client.DataLayer
{
    /// <summary>
    /// Embedded scripts that SqlCeDatabaseManager runs through the script executor, keyed "x_major_minor_name":
    /// the client database's tables, as ServerCollection gives them.
    /// </summary>
    internal sealed class ClientQueryScriptsResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Client.DataLayer.ClientQueryScriptsResources", typeof(ClientQueryScriptsResources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
