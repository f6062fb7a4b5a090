using System.Windows.Forms;

namespace Common.Tools
{
    public interface ConnectionStreamClientScope
    {
        /// <summary>
        /// Maps a change-tracked object to a menu item dictionary.
        /// </summary>
        MenuItemDictionaryClientScope FreeComponent(GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable versionList);
    }
}
