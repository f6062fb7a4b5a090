namespace Client.DataLayer
{
    /// <summary>
    /// Embedded scripts that SqlCeDatabaseManager runs through the script executor, keyed "x_major_minor_name".
    /// None of them is part of this build, so the set is empty.
    /// </summary>
    internal sealed class BaseQueryScriptsResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Client.DataLayer.BaseQueryScriptsResources", typeof(BaseQueryScriptsResources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
