/*
 * Returns a Rectangle's Right edge, which is X plus Width, so X 10 with Width 30 gives 40.
 */
namespace Client.Contracts {
    internal sealed class ProcessSet {
        internal static readonly ProcessSet Instance;

        internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
        {
            return versionList.Right;
        }
    }
}
