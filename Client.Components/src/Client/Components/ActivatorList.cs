using System;
using System.IO;
using System.Reflection;

namespace Client.Components
{
    internal sealed class ActivatorList
    {
        private static readonly System.Reflection.Assembly _resourceAssembly;

        static ActivatorList()
        {
            PackageInvoker.FreeDatabase(ImageTree.FreeDatabase(), ResolveFromResourceAssembly);
            ImageCollection.FreeDatabase(ImageTree.FreeDatabase(), ResolveEmbeddedAssembly);

            System.Reflection.Assembly rootAssembly = IconToken.FreeDatabase();

            // Get the assembly name
            string toPath = GetResourceName(rootAssembly);

            _resourceAssembly = PackageQueue.FreeDatabase(toPath);
        }

        internal static void FreeDatabase()
        {
        }

        private static System.Reflection.Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly rootAssembly = IconToken.FreeDatabase();
            string path = GetResourceName(rootAssembly);

            if (TreeNodeDesigner.FreeDatabase(ConnectionDesigner.FreeDatabase(args), path))
            {
                Stream stream = ActivityQueue.FreeDatabase(rootAssembly, path);
                byte[] rawAssembly = VectorOptions.SearchStream(97L, stream);
                return DatabaseLoader.FreeDatabase(rawAssembly);
            }

            return null;
        }

        private static string GetResourceName(System.Reflection.Assembly assembly)
        {
            string text = NetworkStream.FreeDatabase(assembly);
            int num = PcitureStack.FreeDatabase(text, ',');
            if (num >= 0)
            {
                text = ProcessList.FreeDatabase(text, 0, num);
            }
            return FormStack.FreeDatabase(text, '&');
        }

        private static System.Reflection.Assembly ResolveFromResourceAssembly(object sender, ResolveEventArgs args)
        {
            if (_resourceAssembly == null)
                return _resourceAssembly;

            string[] resourceNames = ServerResolver.FreeDatabase(_resourceAssembly);
            for (int i = 0; i < BookmarkContext.FreeComponent(resourceNames); i++)
            {
                string embeddedResourceName = resourceNames[i];
                if (AspectCollection.FreeDatabase(embeddedResourceName, ConnectionDesigner.FreeDatabase(args)))
                {
                    return _resourceAssembly;
                }
            }
            return null;
        }
    }
}
