namespace Client.Contracts {
    internal sealed class Directory {
        internal static object FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
