using Model;

namespace Client.DataLayer {
    /// <summary>
    /// Base for data-layer classes. Both dependencies are set once by the constructor and are
    /// readonly after that.
    /// </summary>
    internal abstract class StubAttribute {

        protected readonly DeviceOptions versionList;
        protected readonly MemorySetFunctionType previousOutput;

        protected StubAttribute(DeviceOptions versionList, MemorySetFunctionType previousOutput) {
            this.versionList = versionList;
            this.previousOutput = previousOutput;
        }

    }


}
