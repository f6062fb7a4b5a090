using System.Windows.Forms;

namespace Common.Tools
{
    public interface IChangeTracker
    {
        /// <summary>
        /// Maps a tracked kind of data to the source of its row version.
        /// </summary>
        IRowVersionSource FreeComponent(GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable versionList);
    }
}
