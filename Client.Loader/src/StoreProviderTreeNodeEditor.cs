using System;
using System.IO;
using System.Reflection;

namespace Client.Loader
{
    internal sealed class StoreProviderTreeNodeEditor
    {
        private static readonly Assembly packedAssembly;

        static StoreProviderTreeNodeEditor()
        {
            AssemblyDictionaryTreeNodeEditor.FreeDatabase(ReferenceOptionsTreeNodeEditor.FreeDatabase(), new ResolveEventHandler(ResolveFromPackedAssembly));
            PluginLoaderTreeNodeEditor.FreeDatabase(ReferenceOptionsTreeNodeEditor.FreeDatabase(), new ResolveEventHandler(LoadPackedAssembly));

            var exe = DialogDictionaryTreeNodeEditor.FreeDatabase();
            var packageName = GetPackageName(exe);
            packedAssembly = WindowQueueTreeNodeEditor.FreeDatabase(packageName);
        }

        internal static void FreeDatabase()
        {
        }

        private static Assembly LoadPackedAssembly(object sender, ResolveEventArgs args)
        {
            var exe = DialogDictionaryTreeNodeEditor.FreeDatabase();
            var packageName = GetPackageName(exe);
            if (FunctionServiceTreeNodeEditor.FreeDatabase(XmlFileConverterTreeNodeEditor.FreeDatabase(args), packageName))
            {
                Stream stream = ReferenceSettingsTreeNodeEditor.FreeDatabase(exe, packageName);
                byte[] data = ToolboxLayoutTreeNodeEditor.SearchStream(97L, stream);
                return MethodListTreeNodeEditor.FreeDatabase(data);
            }
            return null;
        }

        private static string GetPackageName(Assembly assembly)
        {
            string name = OutlineTokenTreeNodeEditor.FreeDatabase(assembly);

            int separator = BitmapStreamTreeNodeEditor.FreeDatabase(name, ',');
            if (separator >= 0)
            {
                name = DomainLayoutTreeNodeEditor.FreeDatabase(name, 0, separator);
            }

            return SelectionEventArgsTreeNodeEditor.FreeDatabase(name, (object) '&');
        }

        private static Assembly ResolveFromPackedAssembly(object sender, ResolveEventArgs args)
        {
            if (packedAssembly != null)
            {
                foreach (string name in NetworkEditorTreeNodeEditor.FreeDatabase(packedAssembly))
                {
                    if (ActivityProviderTreeNodeEditor.FreeDatabase(name, XmlFileConverterTreeNodeEditor.FreeDatabase(args)))
                    {
                        return packedAssembly;
                    }
                }
                return null;
            }
            return packedAssembly;
        }
    }
}
