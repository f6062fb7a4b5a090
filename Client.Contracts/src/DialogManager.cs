namespace Client.Contracts {
    internal sealed class DialogManager {
        internal static System.Drawing.StringFormat FreeDatabase()
        {
            return new System.Drawing.StringFormat();
        }
    }
}
