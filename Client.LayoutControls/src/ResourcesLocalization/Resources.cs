using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace GarsaVik.Client.LayoutControls.ResourcesLocalization
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode()]
    public class Resources
    {
        static ResourceManager resourceMan;
        static CultureInfo resourceCulture;
       
        internal Resources()
        {
        }

        #region Свойства

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("GarsaVik.Client.LayoutControls.ResourcesLocalization.Resources",
                        typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string FileExplorer_ErrorValidatorMessage
        {
            get
            {
                return ResourceManager.GetString("FileExplorer_ErrorValidatorMessage", resourceCulture);
            }
        }

        public static string Part_AssButton_ChartsAndProfilesAddition
        {
            get
            {
                return ResourceManager.GetString("Part_AssButton_ChartsAndProfilesAddition", resourceCulture);
            }
        }

        #endregion

    }
}
