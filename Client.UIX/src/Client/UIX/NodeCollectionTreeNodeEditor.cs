/*
 * Supplies assemblies when the runtime asks for one. The static constructor passes two handlers of
 * the assembly-resolve shape to helpers, together with the object from
 * DialogHelperTreeNodeEditor.FreeDatabase(), and then stores one assembly in a static field.
 * ResolveEmbeddedAssembly builds an assembly from a matching resource of the executing assembly.
 * ResolveLoadedAssembly returns the stored assembly when the requested name matches one of its
 * entries.
 */
using System;
using System.Reflection;

namespace Client.UIX
{
    internal sealed class NodeCollectionTreeNodeEditor
    {
        //Storage for already loaded assemblies
        private static readonly Assembly AlreadyLoadedAssemblies;

        /// <summary>
        /// Both handlers are handed over before AlreadyLoadedAssemblies is assigned, so a request
        /// that arrives in between finds the field null.
        /// </summary>
        static NodeCollectionTreeNodeEditor()
        {
            PackageProviderClientScope.FreeDatabase(DialogHelperTreeNodeEditor.FreeDatabase(), ResolveLoadedAssembly);
            BuilderFactoryClientScope.FreeDatabase(DialogHelperTreeNodeEditor.FreeDatabase(), ResolveEmbeddedAssembly);
            //Get AllowableAssembly's name
            Assembly executingAssembly = ProjectLayoutTreeNodeEditor.FreeDatabase();
            string resourceName = GetResourceName(executingAssembly);

            //Get allowable assembly 
            AlreadyLoadedAssemblies = DomainServiceClientScope.FreeDatabase(resourceName);
        }

        public NodeCollectionTreeNodeEditor()
        {
        }

        internal static void FreeDatabase()
        {
            //Empty invokation for static constructor.
        }

        private static Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            var executingAssembly = ProjectLayoutTreeNodeEditor.FreeDatabase();
            var resourceName = GetResourceName(executingAssembly);

            if (DriveSettingsClientScope.FreeDatabase(NetworkListClientScope.FreeDatabase(args), resourceName))
            {
                var stream = FunctionContextClientScope.FreeDatabase(executingAssembly, resourceName);
                var bytes = SolutionAttributeTreeNodeEditor.SearchStream(97L, stream);

                return ControlContextClientScope.FreeDatabase(bytes);
            }

            // Null means this handler supplies nothing for the request.
            return null;
        }

        private static string GetResourceName(Assembly assembly)
        {
            var name = ActivatorContextClientScope.FreeDatabase(assembly);
            var commaIndex = MenuCollectionClientScope.FreeDatabase(name, ',');

            // A negative position means no comma was found, and the name is kept whole. Otherwise
            // the name is cut to the part before the comma, using start 0 and that position.
            if (commaIndex >= 0)
                name = NodeAttributeClientScope.FreeDatabase(name, 0, commaIndex);

            return MethodTreeTreeNodeEditor.FreeDatabase(name, (object)'&');
        }

        private static Assembly ResolveLoadedAssembly(object sender, ResolveEventArgs args)
        {
            // Before the static constructor finishes, or when the load gave null, no match is
            // possible and null is returned.
            if (AlreadyLoadedAssemblies != null)
                foreach (var resourceName in AspectDesignerClientScope.FreeDatabase(AlreadyLoadedAssemblies))
                    if (ActionTokenTreeNodeEditor.FreeDatabase(resourceName, NetworkListClientScope.FreeDatabase(args)))
                        return AlreadyLoadedAssemblies;

            return null;
        }
    }
}
