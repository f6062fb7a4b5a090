namespace Model.Properties {
    
    /// <summary>
    ///   Strongly typed resource class for the instrument messages and the price format.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Model.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Numeric format of a price, from the price scale, e.g. F5.
        /// </summary>
        internal static string PriceFormat {
            get { return ResourceManager.GetString("PriceFormat"); }
        }
        
        internal static string DigitsCannotBeLessThanZero {
            get { return ResourceManager.GetString("DigitsCannotBeLessThanZero"); }
        }
        
        internal static string BaseInstrumentForCrossRateInstrumentCannotBeFound {
            get { return ResourceManager.GetString("BaseInstrumentForCrossRateInstrumentCannotBeFound"); }
        }
        
        internal static string TelradexMessagesInstrumentsUnknownBaseInstrumentForCrossInstrument {
            get { return ResourceManager.GetString("TelradexMessagesInstrumentsUnknownBaseInstrumentForCrossInstrument"); }
        }
    }
}
