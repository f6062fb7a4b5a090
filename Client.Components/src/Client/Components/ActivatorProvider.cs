/*
 * Keeps one writable static MediaPlayer in Player, seen by all code that reads it.
 */
using System.Windows.Media;

namespace Client.Components
{
    internal sealed class ActivatorProvider
    {
        internal static MediaPlayer Player;
    }
}
