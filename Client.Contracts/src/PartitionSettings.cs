/*
 * Returns HomeFolderName from the given IProgramSettings. A null argument throws
 * NullReferenceException.
 */
namespace Client.Contracts {
    internal sealed class PartitionSettings {
        protected internal static readonly PartitionSettings Instance;

        internal static string FreeDatabase(global::Client.ProgramSettings.IProgramSettings versionList)
        {
            return versionList.HomeFolderName;
        }
    }
}
