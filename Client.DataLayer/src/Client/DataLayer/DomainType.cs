/*
 * Exposes four text resources through a lazily built ResourceManager, taking the resource base
 * name and every key from PackageEditor.GetString at fixed offsets into its decoded data. Each
 * property passes the shared Culture value, which stays null until assigned, so lookups use the
 * current UI culture unless Culture is set first.
 */
namespace Client.DataLayer
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]

    sealed class DomainType
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DomainType()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first access and reused after that; its base name is the
                // decoded string at offset 1163.
                if (resourceMan == null)
                {
                    global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager(PackageEditor.GetString(1163), typeof(DomainType).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Assigning here changes the culture used by every resource property on later
                // reads.
                resourceCulture = value;
            }
        }

        internal static string _0_0_VersionScript
        {
            get
            {
                // ResourceManager.GetString returns null when no entry has this key.
                return ResourceManager.GetString(PackageEditor.GetString(1218), resourceCulture);
            }
        }

        internal static string _1_0_Instrument
        {
            get
            {
                return ResourceManager.GetString(PackageEditor.GetString(1255), resourceCulture);
            }
        }

        internal static string _2_0_BarProcessor
        {
            get
            {
                return ResourceManager.GetString(PackageEditor.GetString(1286), resourceCulture);
            }
        }

        internal static string _3_0_HistoryBar
        {
            get
            {
                return ResourceManager.GetString(PackageEditor.GetString(1321), resourceCulture);
            }
        }
    }
}
