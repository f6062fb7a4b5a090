/*
 * Moves a WPF Point in place: Offset adds both deltas, so (10, 5) moved by (2, -1) becomes (12,
 * 4), and the caller sees this through ref.
 */
namespace Client.Contracts {
    internal sealed class ProcessProvider {
        internal static readonly ProcessProvider Instance;

        internal static void FreeDatabase(ref System.Windows.Point versionList, double previousOutput, double logDisposed)
        {
            versionList.Offset(previousOutput, logDisposed);
        }
    }
}
