namespace Client.Contracts {
    internal sealed class ActivatorCollection {
        internal static int FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
