using System.IO;
using GarsaVik.Model.Client.Signals;

namespace GarsaVik.Client.Components.Views.Popups
{
    /// <summary>
    /// The sounds of the signals, played as a preview in SignalEditorView: one wave file of each
    /// kind, embedded under the kind's name. None has no sound, so its stream is null.
    /// </summary>
    internal static class SoundHelper
    {
        public static Stream GetSoundStream(SoundType soundType)
        {
            return typeof(SoundHelper).Assembly.GetManifestResourceStream(typeof(SoundHelper).Namespace + ".Sounds." + soundType + ".wav");
        }
    }
}
