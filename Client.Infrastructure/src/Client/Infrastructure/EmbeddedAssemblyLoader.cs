using System.IO;

namespace Client.Infrastructure
{
    internal sealed class EmbeddedAssemblyLoader
    {
        private static readonly System.Reflection.Assembly resourceAssembly;

        /// <summary>
        /// Both handlers are registered before the resource assembly is loaded, so any resolve
        /// raised by that load already reaches them.
        /// </summary>
        static EmbeddedAssemblyLoader()
        {
            System.AppDomain.CurrentDomain.ResourceResolve +=
                OnResourceResolve;
            // Позволяет загружать ресурсы для DLL в exe.
            System.AppDomain.CurrentDomain.AssemblyResolve +=
                OnAssemblyResolve;
            // загружает .Net приложению указанный в ManifestResourceStream  файл. использование dynamic linking
            System.Reflection.Assembly executingAssemblyName = System.Reflection.Assembly.GetExecutingAssembly();
            // The name is stripped of version and culture, so it matches requests made for any
            // version.
            string execingAssemblyName = GetResourceAssemblyName(executingAssemblyName);
            resourceAssembly =
                System.Reflection.Assembly.Load(
                    execingAssemblyName);
        }

        /// <summary>
        /// This empty method exists so that calling it forces the static constructor to run.
        /// </summary>
        internal static void Initialize()
        {
        }

        /// <summary>
        /// Загружает сборку из встроенного ресурса, если запрошенное имя начинается с имени ресурсной сборки.
        /// </summary>
        private static System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args)
        {
            System.Reflection.Assembly executingAssemblyName = System.Reflection.Assembly.GetExecutingAssembly();
            string execingAssemblyName = GetResourceAssemblyName(executingAssemblyName);
            // A prefix match means that every assembly whose name begins with this string gets the
            // same embedded stream.
            if (args.Name.StartsWith(execingAssemblyName))
            {
                // The resource is looked up under the short name, so the stream is null when no
                // resource has exactly that name.
                Stream stream = executingAssemblyName.GetManifestResourceStream(execingAssemblyName);
                byte[] block = ToolboxTableTreeNodeEditor.SearchStream(97, stream);
                return System.Reflection.Assembly.Load(block);
            }

            // в случае не соответствия сборки возвращаем null
            return null;
        }

        /// <summary>
        /// Для имени сборки резолвирует нужную строку.
        /// </summary>
        private static string GetResourceAssemblyName(System.Reflection.Assembly executingAssemblyName)
        {
            string assemblyName;
            assemblyName = executingAssemblyName.FullName;
            // A full name of the form "Name, Version=..., Culture=..." is cut at the first comma,
            // leaving only "Name".
            int indexComma = assemblyName.IndexOf(',');
            if (indexComma >= 0)
            {
                assemblyName = assemblyName.Substring(0, indexComma);
            }

            assemblyName = ProcessQueueTreeNodeEditor.FreeComponent(assemblyName, '&');
            return assemblyName;
        }

        /// <summary>
        /// Загрузка ресурсов для dll.
        /// </summary>
        private static System.Reflection.Assembly OnResourceResolve(object sender,
            System.ResolveEventArgs args)
        {
            // While the resource assembly is still null, for instance during its own loading, the
            // handler returns null, which means resolution failed.
            if (resourceAssembly != null)
            {
                // все имена файлов ресурсов exe
                string[] arr = resourceAssembly.GetManifestResourceNames();

                // выбираем нужный нам ресурс
                for (int i = 0; i < WindowFactoryTreeNodeEditor.FreeComponent(arr); i++)
                {
                    string manifestResourceName = arr[i];
                    if (FileConverterTreeNodeEditor.FreeComponent(manifestResourceName, args.Name))
                    {
                        // The whole assembly is returned on the first matching resource name,
                        // because the runtime then reads the resource from it.
                        return resourceAssembly;
                    }
                }

                // если не нашли совпадений, то возвращаем нулл
                return null;
            }
            return resourceAssembly;
        }
    }
}
