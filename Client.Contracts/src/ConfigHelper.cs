namespace Client.Contracts {
    internal sealed class ConfigHelper {
        internal static System.Reflection.PropertyInfo[] FreeDatabase(System.Type versionList, System.Reflection.BindingFlags previousOutput)
        {
            return versionList.GetProperties(previousOutput);
        }
    }
}
