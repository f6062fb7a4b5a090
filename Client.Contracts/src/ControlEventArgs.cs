namespace Client.Contracts {
    internal sealed class ControlEventArgs {
        internal static void FreeDatabase(System.Drawing.StringFormat versionList, System.Drawing.StringAlignment previousOutput)
        {
            versionList.Alignment = previousOutput;
        }
    }
}
