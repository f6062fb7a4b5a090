/*
 * FreeDatabase writes the nullable flag to a WPF window's DialogResult; WPF throws
 * InvalidOperationException unless the window was opened with ShowDialog.
 */
namespace Client.Components
{
    internal sealed class AddinSet
    {
        protected internal static readonly AddinSet Instance;

        internal static void FreeDatabase(System.Windows.Window versionList, bool? previousOutput)
        {
            versionList.DialogResult = previousOutput;
        }
    }
}
