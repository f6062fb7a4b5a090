/*
 * Contract with four settable values: two bools, a decimal and an int.
 */
namespace Client.Contracts {
    public interface IImmediateExecutionSettings {
        bool FreeComponent {
            get;
            set;
        }
        bool FreeDatabase {
            get;
            set;
        }
        /// <summary>
        /// This is a decimal, not a double, so it keeps its base-ten digits exactly.
        /// </summary>
        decimal ClearSymbol {
            get;
            set;
        }
        int SortProcess {
            get;
            set;
        }
    }
}
