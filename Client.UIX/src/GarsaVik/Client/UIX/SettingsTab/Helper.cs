using System.Collections.Generic;
using System.IO;
using System.Windows;
using GarsaVik.Client.Contracts.UserSetting.Model;

namespace GarsaVik.Client.UIX.SettingsTab
{
    internal static class Helper
    {
        /// <summary>
        /// The data context of the window that holds the element: the main window's view model.
        /// </summary>
        public static object FindParent(DependencyObject element)
        {
            Window window = Window.GetWindow(element);
            return window == null ? null : window.DataContext;
        }
    }

    internal static class SoundHelper
    {
        /// <summary>
        /// The sound of each kind the value holds, in the order of the kinds' values.
        /// </summary>
        public static IEnumerable<Stream> GetSoundStreams(SoundsUser sounds)
        {
            for (int bit = 1; bit <= (int)sounds; bit <<= 1)
            {
                if (((int)sounds & bit) != 0)
                {
                    yield return global::Client.UIX.NotificationSoundPlayer.GetSoundStream((SoundsUser)bit);
                }
            }
        }
    }
}
