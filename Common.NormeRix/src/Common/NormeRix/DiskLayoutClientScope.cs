/*
 * Sets up assembly resolution once, in a static constructor. It hands two methods with the
 * ResolveEventArgs handler signature to helpers, then stores an assembly obtained from a name
 * derived from a fixed assembly. ResolveFromEmbeddedResource serves only requests whose name
 * matches that derived name, building the assembly from a stream. ResolveFromLoadedAssembly
 * returns the stored assembly when the requested name matches one of the names listed for it.
 * Calling the empty FreeDatabase method is enough to run the static constructor, because first
 * access to a static member triggers it.
 */
using System;
using System.IO;
using System.Reflection;

namespace Common.NormeRix
{
    internal sealed class DiskLayoutClientScope
    {
        #region Fields

        /// <summary>
        /// Assigned once, at the end of the static constructor, and read by
        /// ResolveFromLoadedAssembly.
        /// </summary>
        private static readonly Assembly embeddedAssembly;

        #endregion Fields

        #region Constructors

        static DiskLayoutClientScope()
        {
            // Both handlers are passed before embeddedAssembly is assigned, so a resolve raised
            // during the rest of this constructor reaches ResolveFromLoadedAssembly while the
            // field is still null.
            LineSiteClientScope.FreeDatabase(IconResolverClientScope.FreeDatabase(), ResolveFromLoadedAssembly);
            TemplateQueueClientScope.FreeDatabase(IconResolverClientScope.FreeDatabase(), ResolveFromEmbeddedResource);

            var fixedAssembly = TemplateInfoClientScope.FreeDatabase();
            var fixedName = GetEmbeddedResourceName(fixedAssembly);
            embeddedAssembly = DriveTableClientScope.FreeDatabase(fixedName);
        }

        #endregion Constructors

        #region Methods

        internal static void FreeDatabase() { }

        private static Assembly ResolveFromEmbeddedResource(object sender, ResolveEventArgs args)
        {
            var fixedAssembly = TemplateInfoClientScope.FreeDatabase();
            var fixedName = GetEmbeddedResourceName(fixedAssembly);

            // Only a request whose name passes this comparison with the derived name is served.
            // Any other request returns null, which tells the runtime this handler did not resolve
            // it.
            if (FormOptionsClientScope.FreeDatabase(AssemblyResolverClientScope.FreeDatabase(args), fixedName))
            {
                Stream stream = EmulatorDesignerClientScope.FreeDatabase(fixedAssembly, fixedName);
                var value = ClientSettingsClientScope.SearchStream(97L, stream);

                return IconHelperClientScope.FreeDatabase(value);
            }

            return null;
        }

        private static string GetEmbeddedResourceName(Assembly assembly)
        {
            string fixedName = ContextSettingsClientScope.FreeDatabase(assembly);

            // The index returned here is used only when it is non-negative. A negative result
            // leaves the whole string to the final helper.
            int numberIndex = FormStreamClientScope.FreeDatabase(fixedName, ',');

            if (numberIndex >= 0)
            {
                fixedName = VectorInvokerClientScope.FreeDatabase(fixedName, 0, numberIndex);
            }

            // The trimmed or untrimmed string is combined with the '&' character by the last
            // helper before it is returned.
            return ActionLoaderClientScope.FreeDatabase(fixedName, (object)'&');
        }

        private static Assembly ResolveFromLoadedAssembly(object sender, ResolveEventArgs args)
        {
            // With a stored assembly, the names listed for it are checked against the requested
            // name, and the first match returns that assembly. If no name matches, the result is
            // null.
            if (embeddedAssembly != null)
            {
                foreach (string assemblyName in VectorHelperClientScope.FreeDatabase(embeddedAssembly))
                {
                    if (DirectoryStreamClientScope.FreeDatabase(assemblyName, AssemblyResolverClientScope.FreeDatabase(args)))
                    {
                        return embeddedAssembly;
                    }
                }

                return null;
            }

            // Reached only when the field is null, so this always returns null.
            return embeddedAssembly;
        }

        #endregion Methods
    }
}
