/*
 * Pairs an internal class whose static Instance stays null with the Theme enum, where Default
 * equals None and Studio equals White.
 */
namespace Client.Contracts {
    internal sealed class DriveConverter {
        internal static readonly DriveConverter Instance;
    }
}

namespace GarsaVik.Client.Contracts.UI {
    public enum Theme {
        None,
        Classic,
        White,
        Dark,
        Default = None, Studio = White
    }
}
