/*
 * Exposes a lazily built, shared ResourceManager and a settable culture for the assembly's
 * resources.
 */
namespace GarsaVik.Common.UI.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using global::Common.UI;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed class Resources
    {
        private static ResourceManager resourceManager; // 资源管理器
        private static CultureInfo resourceCulture; // 区域性

        /// <summary>
        /// 构造函数
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// 资源管理器
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built only when this call, given the cached field and null,
                // returns true. Otherwise the cached instance is returned.
                if (PartitionCollectionClientScope.FreeDatabase(resourceManager, null))
                {
                    // The manager comes from a chain of calls that receives 200 and the Resources
                    // type handle, and it is cached for later reads.
                    ResourceManager manager = DirectoryTypeClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(200), DialogInvokerClientScope.FreeDatabase(PathContextClientScope.FreeDatabase(typeof(Resources).TypeHandle)));
                    resourceManager = manager;
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// 本地化信息
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                // Returns null until a value is assigned, and nothing in this class reads it.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
