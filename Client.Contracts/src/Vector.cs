/*
 * Returns Windows Forms Screen.AllScreens, with one Screen for each display attached to the
 * desktop.
 */
namespace Client.Contracts {
    internal sealed class Vector {
        internal static readonly Vector Instance;

        internal static System.Windows.Forms.Screen[] FreeDatabase()
        {
            return System.Windows.Forms.Screen.AllScreens;
        }
    }
}
