/*
 * Internal class with a null Instance, next to ToolStatus, which has fourteen states numbered 0 to
 * 13, from Creating to OpenRequested.
 */
namespace Client.Contracts {
    internal sealed class MemoryTree {
        internal static readonly MemoryTree Instance;
    }
}

namespace GarsaVik.Client.Contracts.Chart {
    public enum ToolStatus {
        Creating,
        Created,
        Canceled,
        New, Drawing, Selecting, Selected, Move, Rebuilt, Finished, Aborted, AllOrNothing, Removed, OpenRequested
    }
}
