/*
 * Attaches two AssemblyResolve handlers in the static constructor, then loads an assembly named
 * after this one's simple name plus '&'; calling the empty Initialize runs that constructor first.
 * During that load embeddedAssembly is still null, so ResolveLoadedAssembly returns null and
 * ResolveEmbeddedAssembly answers by loading the bytes of the same-named manifest resource. Later
 * requests whose name matches a name from TreeNodeServiceTreeNodeEditor.FreeDatabase get the
 * loaded assembly back.
 */
using System;
using System.IO;
using System.Reflection;

namespace Client.DataLayer
{
    sealed class RegistryService
    {
        private static readonly Assembly embeddedAssembly;

        static RegistryService()
        {
            // Both handlers are attached before the Load below, which relies on them to find the
            // embedded name.
            System.AppDomain.CurrentDomain.AssemblyResolve += ResolveLoadedAssembly;
            System.AppDomain.CurrentDomain.AssemblyResolve += ResolveEmbeddedAssembly;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string resourceName = GetResourceName(executingAssembly);
            embeddedAssembly = Assembly.Load(resourceName);
        }

        internal static void Initialize()
        {
        }

        private static Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string resourceName = GetResourceName(executingAssembly);
            // Exact string equality, so only the bare name with '&' matches, not a full display
            // name with version.
            if (args.Name == resourceName)
            {
                Stream stream = executingAssembly.GetManifestResourceStream(resourceName);
                byte[] rawAssembly = ContextContextTreeNodeEditor.SearchStream(97L, stream);
                return Assembly.Load(rawAssembly);
            }
            return null;
        }

        private static string GetResourceName(Assembly assembly)
        {
            string name = assembly.FullName;
            int commaIndex = name.IndexOf(',');
            if (commaIndex >= 0)
            {
                name = name.Substring(0, commaIndex);
            }
            return string.Concat(name, '&');
        }

        private static Assembly ResolveLoadedAssembly(object sender, ResolveEventArgs args)
        {
            // While the static constructor is still loading, this is null, so the handler returns
            // null and lets the next handler run.
            if (embeddedAssembly != null)
            {
                foreach (string name in TreeNodeServiceTreeNodeEditor.FreeDatabase(embeddedAssembly))
                {
                    if (PageSerializerTreeNodeEditor.FreeDatabase(name, args.Name))
                    {
                        return embeddedAssembly;
                    }
                }
                return null;
            }
            return embeddedAssembly;
        }
    }
}
