using System;
using System.IO;
using System.Reflection;

namespace Client.Contracts
{
    internal sealed class MenuItemManager
    {
        static MenuItemManager()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            AppDomain.CurrentDomain.TypeResolve += new ResolveEventHandler(OnTypeResolve);

            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string strTempAssmbPath = GetTempAssemblyPath(executingAssembly);
            strongNameAssmb = SymbolContext.FreeDatabase(strTempAssmbPath);
        }

        internal static void Dummy()
        {
        }


        private static Assembly OnTypeResolve(Object sender, ResolveEventArgs args)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string strTempAssmbPath = GetTempAssemblyPath(executingAssembly);

            if (ProjectLayout.FreeDatabase(ContextInvoker.FreeDatabase(args), strTempAssmbPath))
            {
                Stream s = ConfigLoader.FreeDatabase(executingAssembly, strTempAssmbPath);
                Byte[] rawAssembly = Device.SearchStream(97L, s);
                return Assembly.Load(rawAssembly);
            }

            return null;
        }

        private static Assembly OnAssemblyResolve(Object sender, ResolveEventArgs args)
        {
            if (strongNameAssmb != null)
            {
                foreach (string manifestName in strongNameAssmb.GetManifestResourceNames())
                {
                    if (ClientList.FreeDatabase(manifestName, ContextInvoker.FreeDatabase(args)))
                        return strongNameAssmb;
                }
            }

            return null;
        }


        // These static fields are initialized within the static constructor.
        private static readonly Assembly strongNameAssmb;


        /// <summary>
        /// Simple name of the assembly followed by the resource marker character.
        /// </summary>
        static string GetTempAssemblyPath(Assembly executingAssembly)
        {
            string strTempAssmbPath = ResourceAttribute.FreeDatabase(executingAssembly);

            int nCharLocation = strTempAssmbPath.IndexOf(',');

            if (nCharLocation > -1)
                strTempAssmbPath = strTempAssmbPath.Substring(0, nCharLocation);
            return ControlSettings.FreeDatabase(strTempAssmbPath, '&');
        }
    }


}
