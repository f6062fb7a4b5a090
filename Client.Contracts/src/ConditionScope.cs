namespace Client.Contracts {
    internal sealed class ConditionScope {
        internal static long FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
