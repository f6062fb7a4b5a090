namespace GarsaVik.DBScriptExecutor
{
    using System;

    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }

    internal sealed class EmbeddedAssemblyResolver
    {
        private static readonly System.Reflection.Assembly resourceAssembly;

        static EmbeddedAssemblyResolver()
        {
            DatabaseStreamFunctionType.FreeDatabase(EditorScopeFunctionType.FreeDatabase(), new ResolveEventHandler(EmbeddedAssemblyResolver.OnResourceResolve));
            FormServiceFunctionType.FreeDatabase(EditorScopeFunctionType.FreeDatabase(), new ResolveEventHandler(EmbeddedAssemblyResolver.OnAssemblyResolve));
            System.Reflection.Assembly assembly = ConditionListFunctionType.FreeDatabase();
            string resourceName = EmbeddedAssemblyResolver.GetResourceName(assembly);
            EmbeddedAssemblyResolver.resourceAssembly = DialogLayoutFunctionType.FreeDatabase(resourceName);
        }

        public EmbeddedAssemblyResolver()
        {
        }

        internal static void Initialize()
        {
        }

        private static System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly assembly = ConditionListFunctionType.FreeDatabase();
            string resourceName = EmbeddedAssemblyResolver.GetResourceName(assembly);
            if (PluginCollectionFunctionType.FreeDatabase(FormInfoFunctionType.FreeDatabase(args), resourceName))
            {
                System.IO.Stream stream = CommandEditorFunctionType.FreeDatabase(assembly, resourceName);
                byte[] data = GroupLoaderFunctionType.SearchStream(97L, stream);
                return ImageInvokerFunctionType.FreeDatabase(data);
            }
            return null;
        }

        private static string GetResourceName(System.Reflection.Assembly assembly)
        {
            string assemblyName = ToolbarDictionaryFunctionType.FreeDatabase(assembly);
            int commaIndex = FileSerializerFunctionType.FreeDatabase(assemblyName, ',');
            if (commaIndex >= 0)
            {
                assemblyName = ControlManagerFunctionType.FreeDatabase(assemblyName, 0, commaIndex);
            }
            return AspectTreeFunctionType.FreeDatabase(assemblyName, '&');
        }

        private static System.Reflection.Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            if (EmbeddedAssemblyResolver.resourceAssembly != null)
            {
                string[] resourceNames = StoreSetFunctionType.FreeDatabase(EmbeddedAssemblyResolver.resourceAssembly);
                for (int i = 0; i < (int)SolutionFactoryFunctionType.FreeComponent(resourceNames); i++)
                {
                    string name = resourceNames[i];
                    if (AspectSiteFunctionType.FreeDatabase(name, FormInfoFunctionType.FreeDatabase(args)))
                    {
                        return EmbeddedAssemblyResolver.resourceAssembly;
                    }
                }
                return null;
            }
            return EmbeddedAssemblyResolver.resourceAssembly;
        }
    }
}
