namespace Client.Contracts {
    internal sealed class AddinScope {
        internal static void FreeDatabase(System.Drawing.StringFormat versionList, System.Drawing.StringAlignment previousOutput)
        {
            versionList.LineAlignment = previousOutput;
        }
    }
}
