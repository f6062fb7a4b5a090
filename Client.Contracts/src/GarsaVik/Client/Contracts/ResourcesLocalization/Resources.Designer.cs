namespace GarsaVik.Client.Contracts.ResourcesLocalization {
    /// <summary>
    ///   A strongly typed resource class for the texts of the pending order directions.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaVik.Client.Contracts.ResourcesLocalization.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string DirectionClient_BuyLimit {
            get {
                return ResourceManager.GetString("DirectionClient_BuyLimit", resourceCulture);
            }
        }
        
        public static string DirectionClient_BuyStop {
            get {
                return ResourceManager.GetString("DirectionClient_BuyStop", resourceCulture);
            }
        }
        
        public static string DirectionClient_SellLimit {
            get {
                return ResourceManager.GetString("DirectionClient_SellLimit", resourceCulture);
            }
        }
        
        public static string DirectionClient_SellStop {
            get {
                return ResourceManager.GetString("DirectionClient_SellStop", resourceCulture);
            }
        }
    }
}
