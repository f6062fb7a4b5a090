using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using NLog;

namespace Client.Loader
{
    internal sealed class ActivityStreamTreeNodeEditor
    {
        internal static OperatingSystem FreeDatabase()
        {
            return Environment.OSVersion;
        }
    }

    internal sealed class TextFileSiteTreeNodeEditor
    {
        internal static Version FreeDatabase(OperatingSystem versionList)
        {
            return versionList.Version;
        }
    }

    internal sealed class ConnectionQueueTreeNodeEditor
    {
        internal static int FreeDatabase(Version versionList)
        {
            return versionList.Major;
        }
    }

    internal sealed class ReferenceHelperTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, string previousOutput)
        {
            return string.Concat(versionList, previousOutput);
        }
    }

    internal sealed class ControlFactoryTreeNodeEditor
    {
        internal static MessageBoxResult FreeDatabase(string versionList)
        {
            return MessageBox.Show(versionList);
        }
    }

    internal sealed class ViewAttributeTreeNodeEditor
    {
        internal static Client.ProgramSettings.ProgramSettings FreeDatabase()
        {
            return Client.ProgramSettings.ProgramSettings.LoadSettings();
        }
    }

    internal sealed class PaneCollectionTreeNodeEditor
    {
        internal static string FreeDatabase(Client.ProgramSettings.ProgramSettings versionList)
        {
            return versionList.ProgramDirectoryName;
        }
    }

    internal sealed class MethodFactoryTreeNodeEditor
    {
        internal static void FreeDatabase(string versionList, string previousOutput)
        {
            GlobalDiagnosticsContext.Set(versionList, previousOutput);
        }
    }

    internal sealed class DomainEventArgsTreeNodeEditor
    {
        internal static Logger FreeDatabase()
        {
            return LogManager.GetCurrentClassLogger();
        }
    }

    internal sealed class ProjectInvokerTreeNodeEditor
    {
        internal static void FreeDatabase(Logger versionList, string previousOutput)
        {
            versionList.Info(previousOutput);
        }
    }

    internal sealed class BookmarkContextTreeNodeEditor
    {
        internal static void FreeDatabase(Logger versionList, string previousOutput, Exception logDisposed)
        {
            versionList.ErrorException(previousOutput, logDisposed);
        }
    }

    internal sealed class ActivityProviderTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            return versionList == previousOutput;
        }
    }

    internal sealed class PathProviderTreeNodeEditor
    {
        internal static string FreeDatabase()
        {
            return Client.ProgramSettings.MultiWindowSettings.CopyArgument;
        }
    }

    internal sealed class BuilderManagerTreeNodeEditor
    {
        internal static void FreeDatabase(string windowColor, string accountId, string windowId, string useDefaultLayout,
            string hasOwnLayout, string number, string userName, string password, string enabledTabs)
        {
            Client.ProgramSettings.MultiWindowSettings.ReadCommandLineParameters(windowColor, accountId, windowId, useDefaultLayout,
                hasOwnLayout, number, userName, password, enabledTabs);
        }
    }

    internal sealed class PartitionLoaderTreeNodeEditor
    {
        internal static string FreeDatabase(Exception versionList)
        {
            return versionList.Message;
        }
    }

    internal sealed class BookmarkLoaderTreeNodeEditor
    {
        internal static SynchronizationContext FreeDatabase()
        {
            return SynchronizationContext.Current;
        }
    }

    internal sealed class DatabaseLayoutTreeNodeEditor
    {
        internal static TaskScheduler FreeDatabase()
        {
            return Model.TaskContinuations.ConnectBookmark();
        }
    }

    internal sealed class StubManagerTreeNodeEditor
    {
        internal static Type FreeDatabase(RuntimeTypeHandle versionList)
        {
            return Type.GetTypeFromHandle(versionList);
        }
    }

    internal sealed class PackageTokenTreeNodeEditor
    {
        internal static Dispatcher FreeDatabase()
        {
            return Dispatcher.CurrentDispatcher;
        }
    }

    internal sealed class SolutionCollectionTreeNodeEditor
    {
        internal static void FreeDatabase(CompositionContainer versionList, object[] previousOutput)
        {
            versionList.ComposeParts(previousOutput);
        }
    }

    internal sealed class NetworkStackTreeNodeEditor
    {
        internal static void FreeDatabase(ICompositionService versionList, object previousOutput)
        {
            versionList.SatisfyImportsOnce(previousOutput);
        }
    }

    // The unpacking path of the string table and of the packed assembly (StoreProviderTreeNodeEditor,
    // DeploymentManagerTreeNodeEditor): its packed resources are not part of this build.

    internal sealed class ToolboxLayoutTreeNodeEditor
    {
        internal static byte[] SearchStream(long key, Stream stream)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ReferenceOptionsTreeNodeEditor
    {
        internal static AppDomain FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class AssemblyDictionaryTreeNodeEditor
    {
        internal static void FreeDatabase(AppDomain versionList, ResolveEventHandler previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class PluginLoaderTreeNodeEditor
    {
        internal static void FreeDatabase(AppDomain versionList, ResolveEventHandler previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class DialogDictionaryTreeNodeEditor
    {
        internal static Assembly FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class WindowQueueTreeNodeEditor
    {
        internal static Assembly FreeDatabase(string versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class FunctionServiceTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class XmlFileConverterTreeNodeEditor
    {
        internal static string FreeDatabase(ResolveEventArgs versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ReferenceSettingsTreeNodeEditor
    {
        internal static Stream FreeDatabase(Assembly versionList, string previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class MethodListTreeNodeEditor
    {
        internal static Assembly FreeDatabase(byte[] versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class OutlineTokenTreeNodeEditor
    {
        internal static string FreeDatabase(Assembly versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class BitmapStreamTreeNodeEditor
    {
        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class DomainLayoutTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class SelectionEventArgsTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, object previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class NetworkEditorTreeNodeEditor
    {
        internal static string[] FreeDatabase(Assembly versionList)
        {
            throw new NotSupportedException();
        }
    }
}
