using System;
using System.Reflection;
using System.Resources;

[assembly: AssemblyTitle("Client.DataLayer")]
[assembly: AssemblyDescription("Рабочее место брокера. Слой доступа к данным")]
[assembly: AssemblyCompany("GarsaVik")]
[assembly: AssemblyProduct("Client.DataLayer")]
[assembly: AssemblyCopyright("Copyright © 2012")]
[assembly: AssemblyVersion("1.3.0.0")]
[assembly: NeutralResourcesLanguageAttribute("RU-ru")]

namespace Client.DataLayer
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
