/*
 * Contract with a read-only double and a settable bool.
 */
namespace Client.Contracts {
    public interface SolutionManager {
        double UpdateDevice {
            get;
        }
        bool AllocateStore {
            get;
            set;
        }
    }
}
