using System.Threading;

namespace Model.Client
{
    /// <summary>
    /// Made by the MEF host with the event manager, the instruments processor and the UI context,
    /// and handed to the program environments, the charts and the solutions; no member of it is
    /// called in the build.
    /// </summary>
    public sealed class BuilderTreeFunctionType
    {
        public BuilderTreeFunctionType(MemorySetFunctionType eventManager, DeviceAttributeFunctionType instrumentsProcessor, SynchronizationContext context)
        {
        }
    }
}
