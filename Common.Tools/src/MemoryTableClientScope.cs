/*
 * Looks up strings and embedded byte data through ResourceManager instances cached in one static
 * dictionary keyed by a name derived from each assembly. Static overloads take an Assembly or a
 * Type. Instance overloads forward with the Type given to the constructor, so one object serves
 * one type. Each params overload first gets the raw string from its plain sibling, then hands it
 * to ResolveAddin with the extra arguments. The cache is created in the static constructor, filled
 * lazily by SearchStream under a lock, and entries are only ever added.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Common.Tools
{
    /// <summary>
    /// Looks up strings in the "Resources" resource set of an assembly, with one ResourceManager
    /// cached per assembly name.
    /// </summary>
    public sealed class MemoryTableClientScope
    {
        private const string ResourcesName = "Resources";
        private const string AssemblyKey = "assembly";

        /// <summary>
        /// Shared by every instance and thread; SearchStream is the only code that adds entries,
        /// and none are replaced or removed.
        /// </summary>
        private static ConcurrentDictionary<string, ResourceManager> managers;

        /// <summary>
        /// Set once by the constructor; every instance overload uses it in place of a Type
        /// argument.
        /// </summary>
        private Type resourceType;

        static MemoryTableClientScope()
        {
            // Runs before any static member is used, so SearchStream never finds the cache null.
            managers = ProjectStreamClientScope.FreeDatabase();
        }

        public MemoryTableClientScope(Type versionList)
        {
            resourceType = versionList;
        }

        public static string ShowResource(Assembly versionList, string previousOutput)
        {
            // Combines the cached manager for this assembly with a value built from previousOutput
            // and a fixed numeric id; the manager is created and cached on the first call for the
            // assembly.
            return
                ProcessListClientScope.FreeDatabase(SearchStream(versionList),
                    StubResolverClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8784), previousOutput));
        }

        public static string ShowResource(Assembly versionList, string previousOutput, params object[] logDisposed)
        {
            return ResolveAddin(ShowResource(versionList, previousOutput), logDisposed);
        }

        public static string SplitAddin(Type versionList, string previousOutput)
        {
            // Unlike the Assembly overload, the Type is used twice: once to reach the assembly
            // whose manager is looked up, and again as an argument next to previousOutput.
            return
                ProcessListClientScope.FreeDatabase(
                    SearchStream(
                        PageLoaderClientScope.FreeDatabase(versionList)),
                    TemplateManagerClientScope.FreeDatabase(
                        NetworkStreamClientScope.FreeDatabase(versionList), StoreConverterClientScope.FreeDatabase(8803), previousOutput));
        }

        public static string SplitAddin(Type versionList, string previousOutput, params object[] logDisposed)
        {
            return ResolveAddin(SplitAddin(versionList, previousOutput), logDisposed);
        }

        public static string ConnectBookmark(Type versionList, string previousOutput, int logDisposed)
        {
            // Same lookup as SplitAddin, with logDisposed converted by a helper and passed as one
            // more argument to the final call.
            return
                CommandTokenClientScope.FreeDatabase(
                    SearchStream(
                        PageLoaderClientScope.FreeDatabase(versionList)), TemplateManagerClientScope.FreeDatabase(
                        NetworkStreamClientScope.FreeDatabase(versionList), StoreConverterClientScope.FreeDatabase(8803), previousOutput), ServerServiceClientScope.FreeDatabase(logDisposed));
        }

        public static string ConnectBookmark(Type versionList, string previousOutput, int logDisposed,
            params object[] @lock)
        {
            return ResolveAddin(ConnectBookmark(versionList, previousOutput, logDisposed), @lock);
        }

        public string ShowResource(string versionList)
        {
            // The stored Type is turned into an Assembly first, so this matches the static
            // Assembly overload rather than SplitAddin.
            return ShowResource(PageLoaderClientScope.FreeDatabase(resourceType), versionList);
        }

        public string ShowResource(string versionList, params object[] previousOutput)
        {
            return ResolveAddin(ShowResource(PageLoaderClientScope.FreeDatabase(resourceType), versionList), previousOutput);
        }

        public string SplitAddin(string versionList)
        {
            // Passes the stored Type to the static overload unchanged, so the result equals
            // calling SplitAddin with the constructor's Type.
            return SplitAddin(resourceType, versionList);
        }

        public string SplitAddin(string versionList, params object[] previousOutput)
        {
            return ResolveAddin(SplitAddin(resourceType, versionList), previousOutput);
        }

        public string ConnectBookmark(string versionList, int previousOutput)
        {
            return ConnectBookmark(resourceType, versionList, previousOutput);
        }

        public string ConnectBookmark(string versionList, int previousOutput, params object[] logDisposed)
        {
            return ResolveAddin(ConnectBookmark(resourceType, versionList, previousOutput), logDisposed);
        }

        public static byte[] ShowPane(string versionList)
        {
            // The assembly comes from a helper; use the two-argument overload to choose the
            // assembly yourself.
            return ShowPane(ClientServiceClientScope.FreeDatabase(), versionList);
        }

        /// <summary>
        /// Throws when the resource is missing. A stream longer than int.MaxValue makes the checked
        /// cast throw OverflowException.
        /// </summary>
        public static byte[] ShowPane(Assembly versionList, string previousOutput)
        {
            Stream stream = StreamEditorClientScope.FreeDatabase(versionList, previousOutput);

            if (stream is null)
            {
                // The exception text is itself looked up through SplitAddin, with the missing name
                // and a value from the assembly as format arguments, so building it also goes
                // through SearchStream and ResolveAddin.
                throw ToolboxConverterClientScope.FreeDatabase(
                    SplitAddin(ActionDictionaryClientScope.FreeDatabase(BuilderManagerClientScope.FreeComponent()),
                        StoreConverterClientScope.FreeDatabase(8806), previousOutput,
                        DialogConverterClientScope.FreeDatabase(versionList)));
            }

            byte[] fileData = ActivityProviderClientScope.FreeComponent(checked((int)LineSettingsClientScope.FreeDatabase(stream)));
            // Fills the new array starting at offset 0, with a count taken from the array itself.
            PackageCollectionClientScope.FreeDatabase(stream, fileData, 0,
                PartitionLoaderClientScope.FreeComponent(fileData));
            return fileData;
        }

        /// <summary>
        /// A format string that does not match its arguments is returned unformatted instead of
        /// throwing.
        /// </summary>
        private static string ResolveAddin(string format, params object[] args)
        {
            try
            {
                // Only FormatException is caught; any other exception thrown while formatting
                // reaches the caller.
                return ActivatorLayoutClientScope.FreeDatabase(format, args);
            }
            catch (FormatException)
            {
                return format;
            }
        }

        /// <summary>
        /// Double-checked lookup: the first read is done without the lock and repeated under the
        /// lock, so two threads never create and insert a manager for the same assembly.
        /// </summary>
        private static ResourceManager SearchStream(Assembly assembly)
        {
            ResourceManager resourceManager;
            // The cache key is a name, not the Assembly object, so two assemblies that yield the
            // same name share one manager.
            string assemblyName = DiskLoaderClientScope.FreeDatabase(assembly);

            if (!PaneTypeClientScope.FreeDatabase(managers, assemblyName, out resourceManager))
            {
                bool lockTaken = false;
                try
                {
                    // lockTaken starts false and is passed by ref, so the finally block releases
                    // the lock only if it was actually acquired.
                    ClientManagerClientScope.FreeDatabase(managers, ref lockTaken);

                    if (!PaneTypeClientScope.FreeDatabase(managers, assemblyName, out resourceManager))
                    {
                        resourceManager = QueueStreamClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8843), assembly);
                        // Configured before insertion, so a thread that reads the dictionary
                        // without the lock never gets a manager that lacks this setting.
                        AssistantInvokerClientScope.FreeDatabase(resourceManager, true);
                        StubDictionaryClientScope.FreeDatabase(managers, assemblyName, resourceManager);
                    }
                }
                finally
                {
                    if (lockTaken)
                        ServerInfoClientScope.FreeDatabase(managers);
                }
            }
            // On a cache hit the manager comes from the first, unlocked read, and the lock is
            // never taken.
            return resourceManager;
        }
    }
}
