using System;
using System.IO;
using GarsaVik.Model.Client.Signals;

namespace GarsaVik.Client.Components.Views.Popups
{
    /// <summary>
    /// The sounds of the signals, played as a preview in SignalEditorView. No part declares this
    /// helper and no part holds the signal sounds (010's sounds are the terminal's own events), so
    /// there is nothing to play.
    /// </summary>
    internal static class SoundHelper
    {
        public static Stream GetSoundStream(SoundType soundType)
        {
            throw new NotSupportedException();
        }
    }
}
