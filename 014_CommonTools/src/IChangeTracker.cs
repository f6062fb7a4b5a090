using System.Windows.Forms;

namespace Common.Tools
{
    public interface IChangeTracker
    {
        /// <summary>
        /// Maps a change-tracked object to a menu item dictionary.
        /// </summary>
        IRowVersionSource FreeComponent(GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable versionList);
    }
}
