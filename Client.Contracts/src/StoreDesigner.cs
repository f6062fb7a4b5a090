/*
 * Returns Windows Forms Screen.PrimaryScreen, the display whose bounds start at the desktop
 * origin.
 */
namespace Client.Contracts {
    internal sealed class StoreDesigner {
        internal static readonly StoreDesigner Instance;

        internal static System.Windows.Forms.Screen FreeDatabase()
        {
            return System.Windows.Forms.Screen.PrimaryScreen;
        }
    }
}
