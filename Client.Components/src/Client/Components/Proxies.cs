namespace Client.Components
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;
    using DevExpress.Xpf.Charts;
    using DevExpress.Xpf.Grid;
    using GarsaVik.Client.GFX.Charts;
    using GarsaVik.Client.Infrastructure;
    using GarsaVik.Client.LayoutControls.Tools;
    using MultiWindowSettings = global::Client.ProgramSettings.MultiWindowSettings;

    /// <summary>
    /// The assembly's hidden string table. Its packed resource is not part of this build, so the
    /// lookup is not available.
    /// </summary>
    internal sealed class AssistantManager
    {
        internal static string FreeDatabase(int offset)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Reads the packed assembly stream; only the unpacking path calls it.
    /// </summary>
    /// <summary>
    /// The string table called under other names (PositionWatchViewModel); joined to AssistantManager.
    /// </summary>
    internal sealed class ChartStruct
    {
        internal static string LayoutContent(int offset)
        {
            return AssistantManager.FreeDatabase(offset);
        }
    }

    internal sealed class SimpleJsonStructure
    {
        internal static string UpdatePolicies(int offset)
        {
            return AssistantManager.FreeDatabase(offset);
        }
    }

    internal sealed class ImageContext
    {
        internal static PropertyMetadata FreeDatabase(object versionList)
        {
            return new PropertyMetadata(versionList);
        }
    }

    internal sealed class VectorOptions
    {
        internal static byte[] SearchStream(long key, System.IO.Stream stream)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class BitmapDictionary
    {
        internal static string FreeDatabase(double versionList)
        {
            return versionList.ToString();
        }
    }

    internal sealed class BitmapSettings
    {
        internal static object FreeDatabase(CurrentItemChangedEventArgs versionList)
        {
            return versionList.NewItem;
        }
    }

    internal sealed class BookmarkSet
    {
        internal static Type FreeDatabase(RuntimeTypeHandle versionList)
        {
            return Type.GetTypeFromHandle(versionList);
        }
    }

    internal sealed class ConnectionDesigner
    {
        internal static string FreeDatabase(ResolveEventArgs versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ConnectionStack
    {
        internal static readonly DispatcherTimer versionList;
    }

    internal sealed class ControlSet
    {
        internal static string FreeDatabase(string versionList, string previousOutput, string nextInput)
        {
            return string.Concat(versionList, previousOutput, nextInput);
        }
    }

    internal sealed class DatabaseLoader
    {
        internal static global::System.Reflection.Assembly FreeDatabase(byte[] versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class DialogDesigner
    {
        internal static object FreeDatabase(DependencyObject versionList, DependencyProperty previousOutput)
        {
            return versionList.GetValue(previousOutput);
        }
    }

    internal sealed class DirectoryScope
    {
        internal static void FreeDatabase(DispatcherTimer versionList)
        {
            versionList.Stop();
        }
    }

    internal sealed class DockingPaneContext
    {
        internal static string FreeDatabase(string versionList, object previousOutput, object nextInput)
        {
            return string.Format(versionList, previousOutput, nextInput);
        }
    }

    internal sealed class DriveStream
    {
        internal static void FreeDatabase(BalanceChart versionList)
        {
            versionList.Invalidate();
        }
    }

    internal sealed class EditorLayout
    {
        internal static void FreeDatabase(DependencyObject versionList, DependencyProperty previousOutput, object nextInput)
        {
            versionList.SetValue(previousOutput, nextInput);
        }
    }

    internal sealed class EditorLoader
    {
        internal static DevExpress.Xpf.Charts.Series FreeDatabase(ChartHitInfo versionList)
        {
            return versionList.Series;
        }
    }

    internal sealed class EditorOptions
    {
        internal static string FreeDatabase(object versionList)
        {
            return Convert.ToString(versionList);
        }
    }

    internal sealed class EmulatorSerializer
    {
        internal static void FreeDatabase(DispatcherTimer versionList, TimeSpan previousOutput)
        {
            versionList.Interval = previousOutput;
        }
    }

    internal sealed class FileToken
    {
        internal static TimeSpan FreeDatabase(double versionList)
        {
            return TimeSpan.FromSeconds(versionList);
        }
    }

    internal sealed class FormStack
    {
        internal static string FreeDatabase(string versionList, char previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class IconCollection
    {
        internal static void FreeDatabase(GridControl versionList, CurrentItemChangedEventHandler previousOutput)
        {
            versionList.CurrentItemChanged += previousOutput;
        }
    }

    internal sealed class IconToken
    {
        internal static global::System.Reflection.Assembly FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ImageCollection
    {
        internal static void FreeDatabase(AppDomain versionList, ResolveEventHandler previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ImageTree
    {
        internal static AppDomain FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ImageToken
    {
        internal static readonly global::Model.DomainEntity versionList;
    }

    internal sealed class LineQueue
    {
        internal static string FreeDatabase(string versionList)
        {
            return versionList.Trim();
        }
    }

    internal sealed class MenuProvider
    {
        internal static Type FreeDatabase(object versionList)
        {
            return versionList.GetType();
        }
    }

    internal sealed class NetworkProvider
    {
        internal static void FreeDatabase(Run versionList, string previousOutput)
        {
            versionList.Text = previousOutput;
        }
    }

    internal sealed class NetworkStream
    {
        internal static string FreeDatabase(global::System.Reflection.Assembly versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class NetworkTable
    {
        internal static DependencyProperty FreeDatabase(string versionList, Type previousOutput, Type nextInput, PropertyMetadata lastOutput)
        {
            return DependencyProperty.Register(versionList, previousOutput, nextInput, lastOutput);
        }
    }

    internal sealed class Node
    {
        internal static Uri FreeDatabase(string versionList, UriKind previousOutput)
        {
            return new Uri(versionList, previousOutput);
        }
    }

    internal sealed class OptionsSite
    {
        internal static string FreeDatabase(ref DateTime versionList, string previousOutput, IFormatProvider nextInput)
        {
            return versionList.ToString(previousOutput, nextInput);
        }
    }

    internal sealed class OutlineSite
    {
        internal static void FreeDatabase(DispatcherTimer versionList, EventHandler previousOutput)
        {
            versionList.Tick -= previousOutput;
        }
    }

    internal sealed class PackageHelper
    {
        internal static void FreeDatabase(INotifyPropertyChanged versionList, PropertyChangedEventHandler previousOutput)
        {
            versionList.PropertyChanged += previousOutput;
        }
    }

    internal sealed class PackageInvoker
    {
        internal static void FreeDatabase(AppDomain versionList, ResolveEventHandler previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class PackageQueue
    {
        internal static global::System.Reflection.Assembly FreeDatabase(string versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class PackageService
    {
        internal static IFormatProvider FreeDatabase()
        {
            return CultureInfo.CurrentCulture;
        }
    }

    internal sealed class PackageStream
    {
        internal static DispatcherTimer FreeDatabase()
        {
            return new DispatcherTimer();
        }
    }

    internal sealed class PaneList
    {
        internal static string FreeDatabase(MultiWindowSettings versionList)
        {
            return versionList.WindowId;
        }
    }

    internal sealed class PaneLoader
    {
        internal static object FreeDatabase(FrameworkElement versionList)
        {
            return versionList.DataContext;
        }
    }

    internal sealed class PaneToken
    {
        internal static void FreeDatabase(GridControl versionList, object previousOutput)
        {
            versionList.CurrentItem = previousOutput;
        }
    }

    internal sealed class PaneTree
    {
        internal static MultiWindowSettings FreeDatabase()
        {
            return MultiWindowSettings.Current;
        }
    }

    internal sealed class PcitureHelper
    {
        internal static void FreeDatabase(DispatcherTimer versionList)
        {
            versionList.Start();
        }
    }

    internal sealed class PcitureList
    {
        internal static void FreeDatabase(ButtonBase versionList, RoutedEventHandler previousOutput)
        {
            versionList.Click += previousOutput;
        }
    }

    internal sealed class PcitureStack
    {
        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ProcessDictionary
    {
        internal static object FreeDatabase(SeriesPoint versionList)
        {
            return versionList.Tag;
        }
    }

    internal sealed class ProcessList
    {
        internal static string FreeDatabase(string versionList, int previousOutput, int nextInput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ProjectService
    {
        internal static object FreeDatabase(PropertyInfo versionList, object previousOutput)
        {
            return versionList.GetValue(previousOutput);
        }
    }

    internal sealed class RegistryProvider
    {
        internal static void FreeDatabase(DispatcherTimer versionList, EventHandler previousOutput)
        {
            versionList.Tick += previousOutput;
        }
    }

    internal sealed class ResourceEventArgs
    {
        internal static ArgumentException FreeDatabase(string versionList)
        {
            return new ArgumentException(versionList);
        }
    }

    internal sealed class ResourceStack
    {
        internal static void FreeDatabase(Action<ExceptionEventArgs, string> versionList, ExceptionEventArgs previousOutput, string nextInput)
        {
            versionList(previousOutput, nextInput);
        }
    }

    internal sealed class SelectionTable
    {
        internal static PropertyInfo FreeDatabase(Type versionList, string previousOutput)
        {
            return versionList.GetProperty(previousOutput);
        }
    }

    internal sealed class SelectionType
    {
        internal static void FreeDatabase(ChartControl versionList, MouseEventHandler previousOutput)
        {
            versionList.MouseLeave += previousOutput;
        }
    }

    internal sealed class ServerResolver
    {
        internal static string[] FreeDatabase(global::System.Reflection.Assembly versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class SolutionTable
    {
        internal static System.Windows.Window FreeDatabase(DependencyObject versionList)
        {
            return System.Windows.Window.GetWindow(versionList);
        }
    }

    internal sealed class StoreHelper
    {
        // Never assigned: it stands for null (ReportsView clears the other grids' CurrentItem with it).
        internal static readonly string versionList;
    }

    internal sealed class StoreInvoker
    {
        internal static void FreeDatabase(object versionList, Uri previousOutput)
        {
            Application.LoadComponent(versionList, previousOutput);
        }
    }

    internal sealed class StoreManager
    {
        internal static readonly GarsaVik.Client.ViewModel.Market.InstrumentVm versionList;
    }

    internal sealed class StubResolver
    {
        internal static void FreeDatabase(ChartControl versionList, MouseEventHandler previousOutput)
        {
            versionList.MouseMove += previousOutput;
        }
    }

    internal sealed class SymbolInfo
    {
        internal static void FreeDatabase(INotifyPropertyChanged versionList, PropertyChangedEventHandler previousOutput)
        {
            versionList.PropertyChanged -= previousOutput;
        }
    }

    internal sealed class TemplateLoader
    {
        internal static string FreeDatabase(PropertyChangedEventArgs versionList)
        {
            return versionList.PropertyName;
        }
    }

    internal sealed class TemplateManager
    {
        internal static Delegate FreeDatabase(Type versionList, object previousOutput, string nextInput)
        {
            return Delegate.CreateDelegate(versionList, previousOutput, nextInput);
        }
    }

    internal sealed class TreeNodeDesigner
    {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class TreeNodeEventArgs
    {
        internal static bool FreeDatabase(object versionList, object previousOutput)
        {
            return Equals(versionList, previousOutput);
        }
    }

    internal sealed class TreeNodeStream
    {
        internal static ChartHitInfo FreeDatabase(ChartControl versionList, Point previousOutput)
        {
            return versionList.CalcHitInfo(previousOutput);
        }
    }

    internal sealed class VectorFactory
    {
        internal static bool FreeDatabase(DispatcherTimer versionList)
        {
            return versionList.IsEnabled;
        }
    }

    internal sealed class VectorInvoker
    {
        internal static string FreeDatabase(string versionList, string previousOutput)
        {
            return string.Concat(versionList, previousOutput);
        }
    }

    internal sealed class ViewCollection
    {
        internal static void ClearSymbol(FrameworkElement versionList, object previousOutput)
        {
            versionList.DataContext = previousOutput;
        }

        internal static void SortProcess(FrameworkElement versionList, object previousOutput)
        {
            versionList.DataContext = previousOutput;
        }
    }

    internal sealed class ViewConverter
    {
        internal static void FreeDatabase(DependencyObject versionList, ExToolTipService previousOutput)
        {
            ExToolTipService.SetContext(versionList, previousOutput);
        }
    }

    internal sealed class ViewOptions
    {
        internal static Point FreeDatabase(MouseEventArgs versionList, IInputElement previousOutput)
        {
            return versionList.GetPosition(previousOutput);
        }
    }

    internal sealed class ViewSet
    {
        internal static void FreeDatabase(BalanceChart versionList, string previousOutput, EventHandler<ExceptionEventArgs> nextInput)
        {
            WeakEventManager<BalanceChart, ExceptionEventArgs>.AddHandler(versionList, previousOutput, nextInput);
        }
    }

    internal sealed class ViewSettings
    {
        internal static void FreeDatabase(System.Windows.Window versionList)
        {
            versionList.Close();
        }
    }

    internal sealed class WindowOptions
    {
        internal static void FreeDatabase(BalanceChart versionList)
        {
            versionList.UpdateColors();
        }
    }
}
