/*
 * Resolves the assembly and type names read from serialized data to types that exist in the
 * running program. BindToType handles "mscorlib" names on their own: it gives two generic list
 * names an assembly-qualified type argument and passes the rest to Type.GetType. For other
 * assemblies it loads the assembly, by short name unless NeedConsiderVersion is set, and looks the
 * type up there. If that lookup fails, a fixed table maps old type names to replacement types, and
 * unknown names get EmptyModalState. ReplaceStream rewrites serialized text before it is read, and
 * the caller sets NeedConsiderVersion before binding starts.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using NLog;

namespace Client.UIX
{
    internal sealed class LayoutTypeBinder : SerializationBinder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutTypeBinder" /> class.
        /// </summary>
        public LayoutTypeBinder()
        {
            // Defaults to false, so BindToType drops everything after the first comma of an
            // assembly name, e.g. "Client.Contracts, Culture=neutral" becomes "Client.Contracts".
            this.NeedConsiderVersion = false;
        }

        private bool needConsiderVersion;
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gets the need consider version.
        /// </summary>
        /// <value>
        /// The need consider version.
        /// </value>
        public bool NeedConsiderVersion
        {
            // The getter is private, so callers can only set the flag, and only BindToType reads
            // it.
            private get
            {
                return this.needConsiderVersion;
            }
            set
            {
                this.needConsiderVersion = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class, controls the binding of a serialized object to a type.
        /// </summary>
        /// <param name="assemblyName">Specifies the <see cref="T:System.Reflection.Assembly"></see> name of the serialized object.</param>
        /// <param name="typeName">Specifies the <see cref="T:System.Type"></see> name of the serialized object.</param>
        /// <returns>
        /// The type of the object the formatter creates a new instance of.
        /// </returns>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The two list names carry a type argument with no assembly, so Type.GetType could not
            // find it; the returned name adds ", Client.Contracts" to the argument so that
            // assembly is loaded.
            if (assemblyName == "mscorlib")
            {
                if (typeName == "System.Collections.Generic.List`1[[GarsaVik.Client.Contracts.IViewState]]")
                {
                    Log.Fatal("Model.Client");
                    return Type.GetType("System.Collections.Generic.List`1[[GarsaVik.Client.Contracts.IViewState, Client.Contracts]]");
                }
                if (typeName == "System.Collections.Generic.List`1[[GarsaVik.Client.Contracts.IModalState]]")
                {
                    Log.Fatal("Workspace");
                    return Type.GetType("System.Collections.Generic.List`1[[GarsaVik.Client.Contracts.IModalState, Client.Contracts]]");
                }
                // Only FileLoadException is caught on this path, so any other exception from
                // Type.GetType reaches the caller.
                try
                {
                    Log.Fatal("LogAction - BindToType - Default: " + typeName);
                    return Type.GetType(typeName);
                }
                catch (FileLoadException ex)
                {
                    Log.Error(@"LogAction - BindToType - Error ""{0}"": {1}; ""{2}""", assemblyName, typeName.Split(), ex.Message);
                    Log.Fatal("Model.Client");
                    // The exception's FileName is cut at its first comma, e.g. "Client.Contracts,
                    // Culture=neutral" becomes "Client.Contracts", and typeName is then looked up
                    // in that assembly.
                    string shortAssemblyName = ex.FileName.Substring(0, ex.FileName.IndexOf(",", StringComparison.Ordinal));
                    Assembly assembly = Assembly.Load(shortAssemblyName);
                    return assembly.GetType(typeName);
                }
            }
            string assemblyName2 = assemblyName;
            if (!this.NeedConsiderVersion)
            {
                assemblyName2 = GetShortAssemblyName(assemblyName);
            }
            try
            {
                // The name passed here is the short name unless NeedConsiderVersion is true, in
                // which case the full display name is used.
                var loadedAssembly = Assembly.Load(assemblyName2);
                // Assembly.GetType(string) returns null when the name is not found, so the table
                // below is reached instead of the catch.
                var type = loadedAssembly.GetType(typeName); //It isn't the surest method
                if (typeName == "System.Collections.Generic.List`1[[GarsaVik.Client.Contracts.IViewState]]")
                {
                    var contractsAssembly = Assembly.Load("Client.Contracts.dll");
                    type = contractsAssembly.GetType("System.Collections.Generic.List`1[[Client.UIX.IModalState]]");
                }
                // The table is keyed on the exact full type name. Most replacements come from the
                // assembly already loaded, but two come from "Client.Workspace".
                if (type == null) //Only if we didn't found type.
                {
                    // This mapping applies only when the assembly's short name is
                    // "Client.Contracts", and it returns at once.
                    if (GetShortAssemblyName(assemblyName2) == "Client.Contracts" && typeName == "Client.UIX.ModelMainForm")
                    {
                        type = loadedAssembly.GetType("Fix.Client.UIX.States.Models.ModelMainForm");
                        return type;
                    }
                    if (typeName == "Client.UIX.ModelWorkspace")
                    {
                        type = loadedAssembly.GetType("Fix.Client.UIX.States.Models.ModelWorkspace");
                    }
                    else if (typeName == "Client.Model.ViewStates.CentralPaneResult")
                    {
                        type = loadedAssembly.GetType("GarsaVik.Client.Contracts.CentralPaneResult");
                    }
                    else if (typeName == "Client.Model.ViewStates.ViewStateState")
                    {
                        type = loadedAssembly.GetType("GarsaVik.Client.Contracts.ViewStateState");
                    }
                    else if (typeName == "Client.Workspaces.Common.WorkspaceStates")
                    {
                        type = loadedAssembly.GetType("Fix.Client.UIX.States.Models.MainWindowStates");
                    }
                    else if (typeName == "Client.Model.ViewStates.ModalResult")
                    {
                        // These names bind to EmptyModalState, so the formatter still gets a type
                        // for the data.
                        return typeof(GarsaVik.Client.UIX.EmptyModalState);
                    }
                    else if (typeName == "Client.UIX.Models.QueryCriteriaModel")
                    {
                        var assembly = Assembly.Load("Client.Workspace");
                        type = assembly.GetType("Fix.Client.UIX.States.Models.QueryCriteriaModel");
                    }
                    else if (typeName == "Client.Workspaces.FD.StackChartType")
                    {
                        var assembly = Assembly.Load("Client.Workspace");
                        type = assembly.GetType("Fix.Client.UIX.States.Models.StackChartType");
                    }
                    else if (typeName == "Client.BaseFD.Models.ModelFDMainState" || typeName == "Client.UIX.States.Models.FilterDirection")
                    {
                        return typeof(GarsaVik.Client.UIX.EmptyModalState);
                    }
                    else if (typeName == "Client.Workspaces.MD.ModelMDMainState")
                    {
                        type = loadedAssembly.GetType("Fix.Client.UIX.States.Models.ModelMDMainState");
                    }
                    else if (typeName == "Client.Workspaces.Common.AppColor")
                    {
                        type = loadedAssembly.GetType("GarsaVik.Client.Localization.AppColor");
                    }
                    else
                    {
                        // Any unlisted name that was not found also binds to EmptyModalState.
                        type = typeof (GarsaVik.Client.UIX.EmptyModalState);
                    }
                }
                return type;
            }
            catch (Exception ex)
            {
                // Any exception on this path, such as an assembly that fails to load, is logged,
                // and EmptyModalState is returned below.
                Log.Error(@"LogAction - BindToType - Error ""{0}"": {1}; ""{2}""", assemblyName, typeName.Split(), ex.Message);
            }
            return typeof(GarsaVik.Client.UIX.EmptyModalState);
        }

        /// <summary>
        /// Replaces the stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns></returns>
        public Stream ReplaceStream(Stream stream)
        {
            // Reads from the stream's current position into a buffer the size of Length, so the
            // stream must support Length. The text is decoded as UTF-8, every "a:Client.Contracts"
            // becomes "a:Client.UIX", and the result is returned in a new MemoryStream at position
            // 0.
            var buffer = new byte[stream.Length];
            var bytesRead = stream.Read(buffer, 0, buffer.Length);
            var encoding = System.Text.Encoding.UTF8;

            string text = encoding.GetString(buffer);
            text = text.Replace("a:Client.Contracts", "a:Client.UIX");

            return new MemoryStream(encoding.GetBytes(text));
        }

        /// <summary>
        /// Returns the text before the first comma; a name with no comma comes back unchanged.
        /// </summary>
        private static string GetShortAssemblyName(string assemblyName)
        {
            var strings = assemblyName.Split(',');
            return strings[0];
        }
    }
}
