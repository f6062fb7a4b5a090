namespace Client.Contracts {
    internal sealed class BuilderToken {
        internal static System.Type FreeDatabase(System.Reflection.PropertyInfo versionList)
        {
            return versionList.PropertyType;
        }
    }
}
