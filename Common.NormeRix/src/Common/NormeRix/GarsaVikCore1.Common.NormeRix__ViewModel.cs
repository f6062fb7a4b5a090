/*
 * These small sealed holder classes turn single WPF, DevExpress or base-library member accesses
 * into static calls that take the target object as the first argument. Most declare a static field
 * named versionList; the self-typed readonly ones are never initialised and serve only as markers.
 * Other fields hold shared mutable state, such as a key handler, a culture, a callback, buffers
 * and a stream, that outside code assigns and reads. The forwarders combine into a few chains:
 * building and raising routed key events, running a DispatcherTimer through its life cycle,
 * registering dependency properties with metadata, and reading or writing ComboBoxEdit and element
 * state.
 */
namespace Common.NormeRix
{
    using System;
    using System.Globalization;
    using System.Reflection.Emit;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Xpf.Core;
    using GarsaVik.Common.NormeRix;
    using GarsaVik.Common.NormeRix.DomainEntities;
    using GarsaVik.Common.NormeRix.NormeRix;
    using GarsaVik.Common.NormeRix.NormeRix.ProgressiveLoader;
    using GarsaVik.Common.NormeRix.ResourcesLocalization;
    using GarsaVik.Model.Programming.SimpleModel;

    /// <summary>
    /// This and the classes below are holders with one static field. A field left unassigned reads
    /// as null, or as default for value types.
    /// </summary>
    internal sealed class ActionListClientScope
    {
        protected internal static readonly ActionListClientScope versionList;
    }

    internal sealed class ActionLoaderClientScope
    {
        internal static readonly ActionLoaderClientScope versionList;

        /// <summary>
        /// string.Concat(object, object) calls ToString on each argument and treats a null argument
        /// as empty, so Concat(12, "px") gives "12px" and a null on either side adds nothing;
        /// unlike StoreInvokerClientScope.FreeDatabase, no NullReferenceException is raised here.
        /// </summary>
        internal static string FreeDatabase(object versionList, object previousOutput)
        {
            return string.Concat(versionList, previousOutput);
        }
    }

    internal sealed class ActionStackClientScope
    {
        /// <summary>
        /// A mutable static event-handler field. It is not readonly, so it can be assigned after
        /// type initialisation, for example by the delegate binders.
        /// </summary>
        internal static KeyEventHandler versionList;
    }

    internal sealed class ActivatorInvokerClientScope
    {
        protected internal static readonly ActivatorInvokerClientScope versionList;
    }

    internal sealed class ActivatorResolverClientScope
    {
        protected internal static readonly ActivatorResolverClientScope versionList;
    }

    internal sealed class ActivityAttributeClientScope
    {
        protected internal static readonly ActivityAttributeClientScope versionList;

        /// <summary>
        /// RaiseEvent needs previousOutput.RoutedEvent to be set, or WPF throws; build the args
        /// with NetworkFactoryClientScope.FreeDatabase or assign the event with
        /// QueueTreeClientScope.FreeDatabase first, and raise on the UI thread that owns the
        /// element.
        /// </summary>
        internal static void FreeDatabase(UIElement versionList, RoutedEventArgs previousOutput)
        {
            versionList.RaiseEvent(previousOutput);
        }
    }

    internal sealed class AddinClientScope
    {
        internal static readonly AddinClientScope versionList;
    }

    internal sealed class AspectStreamClientScope
    {
        internal static readonly AspectStreamClientScope versionList;

        /// <summary>
        /// This is exact type identity, not assignability: with Type values from
        /// PartitionSerializerClientScope.FreeDatabase (GetType) or
        /// DirectoryCollectionClientScope.FreeDatabase (GetTypeFromHandle), a Button compared with
        /// typeof(ButtonBase) gives false because derived types do not match.
        /// </summary>
        internal static bool FreeDatabase(Type versionList, Type previousOutput)
        {
            return versionList == previousOutput;
        }
    }

    internal sealed class AssemblyResolverClientScope
    {
        protected internal static readonly AssemblyResolverClientScope versionList;

        internal static string FreeDatabase(ResolveEventArgs versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class AssemblyStackClientScope
    {
        /// <summary>
        /// Not readonly, unlike most neighbouring fields, so its value can be replaced at runtime.
        /// </summary>
        internal static LineSample versionList;
    }

    internal sealed class AssemblyStreamClientScope
    {
        protected internal static readonly AssemblyStreamClientScope versionList;
    }

    internal sealed class BitmapLoaderClientScope
    {
        /// <summary>
        /// A shared mutable string that is null until something assigns it.
        /// </summary>
        internal static string versionList;
    }

    /// <summary>
    /// The assembly's hidden string table. Its packed resource is not part of this build, so the
    /// lookup is not available.
    /// </summary>
    internal sealed class BitmapOptionsClientScope
    {
        internal static string FreeDatabase(int offset)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class BitmapTypeClientScope
    {
        protected internal static readonly BitmapTypeClientScope versionList;
    }

    internal sealed class BookmarkScopeClientScope
    {
        protected internal static readonly BookmarkScopeClientScope versionList;
    }

    internal sealed class ClientClientScope
    {
        internal static readonly ClientClientScope versionList;
    }

    /// <summary>
    /// The transform that the packed-assembly resolver applies to the resource stream; only that
    /// unpacking path calls it.
    /// </summary>
    internal sealed class ClientSettingsClientScope
    {
        internal static byte[] SearchStream(long versionList, System.IO.Stream previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ClientHelperClientScope
    {
        protected internal static readonly ClientHelperClientScope versionList;
    }

    internal sealed class ComponentDesignerClientScope
    {
        internal static readonly ComponentDesignerClientScope versionList;
    }

    internal sealed class ComponentInvokerClientScope
    {
        internal static readonly ComponentInvokerClientScope versionList;

        /// <summary>
        /// Assigning EditValue replaces the editor's current value and raises its change
        /// notifications; passing null clears the selection, and ViewTypeClientScope.FreeDatabase
        /// reads the same property back.
        /// </summary>
        internal static void FreeDatabase(DevExpress.Xpf.Editors.ComboBoxEdit versionList, object previousOutput)
        {
            versionList.EditValue = previousOutput;
        }
    }

    internal sealed class ComponentLoaderClientScope
    {
        protected internal static readonly ComponentLoaderClientScope versionList;
    }

    internal sealed class ConditionSiteClientScope
    {
        /// <summary>
        /// A shared culture field that is null until assigned. Code reading it must cope with null.
        /// </summary>
        internal static CultureInfo versionList;
    }

    internal sealed class ConditionTypeClientScope
    {
        internal static readonly ConditionTypeClientScope versionList;
    }

    internal sealed class ConfigClientScope
    {
        protected internal static readonly ConfigClientScope versionList;
    }

    internal sealed class ConnectionTypeClientScope
    {
        protected internal static readonly ConnectionTypeClientScope versionList;

        /// <summary>
        /// Parent is the logical parent only, so it is null for a root element or one not placed in
        /// a logical tree; PaneScopeClientScope.FreeDatabase is the call that finds the hosting
        /// Window instead.
        /// </summary>
        internal static DependencyObject FreeDatabase(FrameworkElement versionList)
        {
            return versionList.Parent;
        }
    }

    internal sealed class ContextEventArgsClientScope
    {
        internal static readonly ContextEventArgsClientScope versionList;

        /// <summary>
        /// Because the parameter is typed object, this binds to the default-value constructor even
        /// when a delegate is passed; MemoryInvokerClientScope.FreeDatabase is the overload that
        /// takes a change callback. At registration the default must match the property type, or
        /// DependencyProperty.Register throws.
        /// </summary>
        internal static PropertyMetadata FreeDatabase(object versionList)
        {
            return new PropertyMetadata(versionList);
        }
    }

    internal sealed class ContextOptionsClientScope
    {
        protected internal static readonly ContextOptionsClientScope versionList;
    }

    internal sealed class ContextSettingsClientScope
    {
        protected internal static readonly ContextSettingsClientScope versionList;

        internal static string FreeDatabase(System.Reflection.Assembly versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class ContextTableClientScope
    {
        protected internal static readonly ContextTableClientScope versionList;

        /// <summary>
        /// OverrideMetadata applies to previousOutput and its subclasses and throws if that type
        /// already has metadata for this property, so it can run only once per type, before
        /// instances read the property.
        /// </summary>
        internal static void FreeDatabase(DependencyProperty versionList, Type previousOutput, PropertyMetadata logDisposed)
        {
            versionList.OverrideMetadata(previousOutput, logDisposed);
        }
    }

    internal sealed class ControlScopeClientScope
    {
        internal static readonly ControlScopeClientScope versionList;

        /// <summary>
        /// base.OnPreviewKeyDown(e): the base class's method is called directly, not virtually.
        /// </summary>
        internal static void FreeDatabase(DevExpress.Xpf.Editors.ComboBoxEdit versionList, KeyEventArgs previousOutput)
        {
            // GetMethod with NonPublic finds the protected handler that ComboBoxEdit declares or
            // inherits. The delegate is then built from that method's raw function pointer rather
            // than called through MethodInfo.Invoke, because Invoke would dispatch virtually and
            // reach an override on a subclass of versionList, which could recurse back into this
            // call.
            var method = typeof(DevExpress.Xpf.Editors.ComboBoxEdit).GetMethod("OnPreviewKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            ((Action<KeyEventArgs>)Activator.CreateInstance(typeof(Action<KeyEventArgs>), versionList, method.MethodHandle.GetFunctionPointer()))(previousOutput);
        }
    }

    internal sealed class DatabaseListClientScope
    {
        internal static readonly DatabaseListClientScope versionList;

        /// <summary>
        /// Value throws InvalidOperationException when the nullable is empty, so check with
        /// ImageSettingsClientScope.FreeDatabase first; the ref parameter only avoids a copy, and
        /// the caller's variable is read, never changed.
        /// </summary>
        internal static GarsaVik.Common.NormeRix.Model.LineThickness FreeDatabase(ref GarsaVik.Common.NormeRix.Model.LineThickness? versionList)
        {
            return versionList.Value;
        }
    }

    internal sealed class DatabaseSetClientScope
    {
        internal static readonly DatabaseSetClientScope versionList;
    }

    internal sealed class DeploymentCollectionClientScope
    {
        internal static readonly DeploymentCollectionClientScope versionList;

        /// <summary>
        /// The four arguments are the keyboard device, the input source, a timestamp and the key;
        /// PartitionClientScope.FreeDatabase supplies the device,
        /// ImageDesignerClientScope.FreeDatabase its active source, and the resulting args still
        /// need a RoutedEvent via QueueTreeClientScope.FreeDatabase before
        /// ActivityAttributeClientScope.FreeDatabase can raise them.
        /// </summary>
        internal static KeyEventArgs FreeDatabase(KeyboardDevice versionList, PresentationSource previousOutput, int logDisposed, Key @lock)
        {
            return new KeyEventArgs(versionList, previousOutput, logDisposed, @lock);
        }
    }

    internal sealed class DeploymentListClientScope
    {
        /// <summary>
        /// Returns the handle of BaseWindowWrapper. Returning a handle rather than the Type lets
        /// callers defer materialising the Type.
        /// </summary>
        internal static RuntimeTypeHandle FreeComponent()
        {
            // DirectoryCollectionClientScope.FreeDatabase converts this handle into the Type, the
            // same route as the other FreeComponent methods that return handles.
            return typeof(BaseWindowWrapper).TypeHandle;
        }
    }

    internal sealed class DeploymentProviderClientScope
    {
        protected internal static readonly DeploymentProviderClientScope versionList;
    }

    internal sealed class DialogAttributeClientScope
    {
        protected internal static readonly DialogAttributeClientScope versionList;

        /// <summary>
        /// Start sets IsEnabled to true and begins counting Interval from now; Tick runs on the
        /// dispatcher the timer was created on, so handlers must be attached with
        /// XmlFileInvokerClientScope.FreeDatabase before ticks can be observed.
        /// </summary>
        internal static void FreeDatabase(System.Windows.Threading.DispatcherTimer versionList)
        {
            versionList.Start();
        }
    }

    internal sealed class DirectoryCollectionClientScope
    {
        internal static readonly DirectoryCollectionClientScope versionList;

        /// <summary>
        /// GetTypeFromHandle turns a handle from any FreeComponent method back into a Type; for
        /// example, TreeNodeTokenClientScope.FreeComponent's handle yields typeof(bool).
        /// </summary>
        internal static Type FreeDatabase(RuntimeTypeHandle versionList)
        {
            return Type.GetTypeFromHandle(versionList);
        }
    }

    internal sealed class DirectoryStreamClientScope
    {
        internal static readonly DirectoryStreamClientScope versionList;

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class DiskCollectionClientScope
    {
        protected internal static readonly DiskCollectionClientScope versionList;

        internal static int FreeDatabase(System.Windows.Controls.ItemCollection versionList)
        {
            // Count bounds the indexer in ViewInfoClientScope.FreeDatabase: with three items the
            // valid indices are 0, 1 and 2, and any other index throws.
            return versionList.Count;
        }
    }

    internal sealed class DiskEventArgsClientScope
    {
        protected internal static readonly DiskEventArgsClientScope versionList;

        /// <summary>
        /// Stop clears IsEnabled, and a later Start restarts the full interval rather than
        /// resuming; handlers stay attached until DriveStreamClientScope.FreeDatabase removes them.
        /// </summary>
        internal static void FreeDatabase(System.Windows.Threading.DispatcherTimer versionList)
        {
            versionList.Stop();
        }
    }

    internal sealed class DockingPaneContextClientScope
    {
        protected internal static readonly DockingPaneContextClientScope versionList;

        /// <summary>
        /// IsEnabled is true between Start and Stop, so it can guard against starting a running
        /// timer twice.
        /// </summary>
        internal static bool FreeDatabase(System.Windows.Threading.DispatcherTimer versionList)
        {
            return versionList.IsEnabled;
        }
    }

    internal sealed class DomainCollectionClientScope
    {
        /// <summary>
        /// Returns the handle of ProgressiveLoaderItem.
        /// </summary>
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(ProgressiveLoaderItem).TypeHandle;
        }
    }

    internal sealed class DomainInvokerClientScope
    {
        internal static readonly DomainInvokerClientScope versionList;
    }

    internal sealed class DomainSerializerClientScope
    {
        protected internal static readonly DomainSerializerClientScope versionList;

        /// <summary>
        /// MainWindow is null until the application's first window is created or assigned, and the
        /// Application from StoreResolverClientScope.FreeDatabase is itself null when no WPF
        /// Application exists, so both results need null checks.
        /// </summary>
        internal static Window FreeDatabase(Application versionList)
        {
            return versionList.MainWindow;
        }
    }

    internal sealed class DriveCollectionClientScope
    {
        protected internal static readonly DriveCollectionClientScope versionList;
    }

    internal sealed class DriveStreamClientScope
    {
        protected internal static readonly DriveStreamClientScope versionList;

        /// <summary>
        /// Removal matches by delegate equality, so it detaches only a handler equal to one added
        /// through XmlFileInvokerClientScope.FreeDatabase; removing a handler that was never added
        /// does nothing.
        /// </summary>
        internal static void FreeDatabase(System.Windows.Threading.DispatcherTimer versionList, EventHandler previousOutput)
        {
            versionList.Tick -= previousOutput;
        }
    }

    internal sealed class DriveTableClientScope
    {
        internal static readonly DriveTableClientScope versionList;

        internal static System.Reflection.Assembly FreeDatabase(string versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class EditorFactoryClientScope
    {
        protected internal static readonly EditorFactoryClientScope versionList;
    }

    internal sealed class EditorOptionsClientScope
    {
        internal static readonly EditorOptionsClientScope versionList;

        internal static void FreeDatabase(DependencyObject versionList, DependencyProperty previousOutput, object logDisposed)
        {
            // SetValue must run on the object's owning thread and throws if the value does not fit
            // the property type; the value then overrides the metadata default that
            // PluginTableClientScope.FreeDatabase would otherwise return.
            versionList.SetValue(previousOutput, logDisposed);
        }
    }

    internal sealed class EditorResolverClientScope
    {
        internal static readonly EditorResolverClientScope versionList;

        /// <summary>
        /// GetTemplateChild(name), which is protected, so it is reached through reflection.
        /// </summary>
        internal static DependencyObject FreeDatabase(FrameworkElement versionList, string previousOutput)
        {
            // GetTemplateChild is protected on FrameworkElement, so it is looked up with
            // NonPublic; it returns null for an unknown name or before the template is applied, so
            // call it after OnApplyTemplate, see OptionsAttributeClientScope.FreeDatabase.
            var method = typeof(FrameworkElement).GetMethod("GetTemplateChild", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // MethodInfo.Invoke wraps any exception thrown inside GetTemplateChild in a
            // TargetInvocationException, so callers catching the original exception type will not
            // see it directly.
            return (DependencyObject)method.Invoke(versionList, new object[] { previousOutput });
        }
    }

    internal sealed class EditorTypeClientScope
    {
        protected internal static readonly EditorTypeClientScope versionList;
    }

    internal sealed class EmulatorDesignerClientScope
    {
        protected internal static readonly EmulatorDesignerClientScope versionList;

        internal static System.IO.Stream FreeDatabase(System.Reflection.Assembly versionList, string previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class EmulatorEventArgsClientScope
    {
        internal static readonly EmulatorEventArgsClientScope versionList;
    }

    internal sealed class FormOptionsClientScope
    {
        protected internal static readonly FormOptionsClientScope versionList;

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class FormStreamClientScope
    {
        protected internal static readonly FormStreamClientScope versionList;

        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class FunctionTableClientScope
    {
        internal static readonly FunctionTableClientScope versionList;
    }

    internal sealed class GroupManagerClientScope
    {
        protected internal static readonly GroupManagerClientScope versionList;
    }

    internal sealed class IconFactoryClientScope
    {
        internal static readonly IconFactoryClientScope versionList;
    }

    internal sealed class IconHelperClientScope
    {
        internal static readonly IconHelperClientScope versionList;

        internal static System.Reflection.Assembly FreeDatabase(byte[] versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class IconLoaderClientScope
    {
        protected internal static readonly IconLoaderClientScope versionList;
    }

    internal sealed class IconResolverClientScope
    {
        internal static readonly IconResolverClientScope versionList;

        internal static AppDomain FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class IconScopeClientScope
    {
        internal static readonly IconScopeClientScope versionList;

        /// <summary>
        /// The brush starts unfrozen and is owned by the calling thread; with
        /// LineHelperClientScope.FreeDatabase's Transparent colour it gives a fully transparent
        /// brush, and TextFileStackClientScope.FreeDatabase reads its colour back.
        /// </summary>
        internal static System.Windows.Media.SolidColorBrush FreeDatabase(System.Windows.Media.Color versionList)
        {
            return new System.Windows.Media.SolidColorBrush(versionList);
        }
    }

    internal sealed class IconSerializerClientScope
    {
        internal static readonly IconSerializerClientScope versionList;

        /// <summary>
        /// GoToState returns false, changing nothing, when the control has no state of that name in
        /// its template's visual state groups; logDisposed chooses animated transitions (true) or
        /// an immediate jump (false).
        /// </summary>
        internal static bool FreeDatabase(FrameworkElement versionList, string previousOutput, bool logDisposed)
        {
            return VisualStateManager.GoToState(versionList, previousOutput, logDisposed);
        }
    }

    internal sealed class ImageDesignerClientScope
    {
        protected internal static readonly ImageDesignerClientScope versionList;

        /// <summary>
        /// ActiveSource is the presentation source that currently holds keyboard input, which
        /// KeyEventArgs needs as its input source when an event is built through
        /// DeploymentCollectionClientScope.FreeDatabase.
        /// </summary>
        internal static PresentationSource FreeDatabase(KeyboardDevice versionList)
        {
            return versionList.ActiveSource;
        }
    }

    internal sealed class ImageLoaderClientScope
    {
        protected internal static readonly ImageLoaderClientScope versionList;

        internal static string FreeDatabase(string versionList)
        {
            // ToUpper() uses the current culture, so "abc" gives "ABC" but under Turkish rules "i"
            // becomes a dotted capital I; a null string throws NullReferenceException.
            return versionList.ToUpper();
        }
    }

    internal sealed class ImageSettingsClientScope
    {
        internal static readonly ImageSettingsClientScope versionList;

        /// <summary>
        /// This is the guard for DatabaseListClientScope.FreeDatabase: read Value only when it
        /// returns true.
        /// </summary>
        internal static bool FreeDatabase(ref GarsaVik.Common.NormeRix.Model.LineThickness? versionList)
        {
            return versionList.HasValue;
        }
    }

    internal sealed class LineFactoryClientScope
    {
        /// <summary>
        /// A mutable static callback for dependency-property changes, null until assigned.
        /// </summary>
        internal static PropertyChangedCallback versionList;
    }

    internal sealed class LineHelperClientScope
    {
        internal static readonly LineHelperClientScope versionList;

        internal static System.Windows.Media.Color FreeDatabase()
        {
            return System.Windows.Media.Colors.Transparent;
        }
    }

    internal sealed class LineListClientScope
    {
        protected internal static readonly LineListClientScope versionList;
    }

    internal sealed class LineManagerClientScope
    {
        internal static readonly LineManagerClientScope versionList;
    }

    internal sealed class LineSiteClientScope
    {
        protected internal static readonly LineSiteClientScope versionList;

        internal static void FreeDatabase(AppDomain versionList, ResolveEventHandler previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class MemoryAttributeClientScope
    {
        protected internal static readonly MemoryAttributeClientScope versionList;
    }

    internal sealed class MemoryInvokerClientScope
    {
        internal static readonly MemoryInvokerClientScope versionList;

        /// <summary>
        /// The callback-only PropertyMetadata leaves the default as null; pass the result to
        /// ReferenceSerializerClientScope.FreeDatabase so the callback fires on each effective
        /// value change.
        /// </summary>
        internal static PropertyMetadata FreeDatabase(PropertyChangedCallback versionList)
        {
            return new PropertyMetadata(versionList);
        }
    }

    internal sealed class MenuHelperClientScope
    {
        protected internal static readonly MenuHelperClientScope versionList;
    }

    internal sealed class MenuItemStreamClientScope
    {
        protected internal static readonly MenuItemStreamClientScope versionList;

        /// <summary>
        /// A new DispatcherTimer starts with a zero Interval; negative values throw
        /// ArgumentOutOfRangeException. A value from ReferenceTreeClientScope.FreeDatabase(0.5)
        /// gives a tick every 500 ms once started.
        /// </summary>
        internal static void FreeDatabase(System.Windows.Threading.DispatcherTimer versionList, TimeSpan previousOutput)
        {
            versionList.Interval = previousOutput;
        }
    }

    internal sealed class NetworkFactoryClientScope
    {
        internal static readonly NetworkFactoryClientScope versionList;

        /// <summary>
        /// The args carry the given routed event but no source; WPF fills in Source when
        /// ActivityAttributeClientScope.FreeDatabase raises them on an element.
        /// </summary>
        internal static RoutedEventArgs FreeDatabase(RoutedEvent versionList)
        {
            return new RoutedEventArgs(versionList);
        }
    }

    internal sealed class NodeClientScope
    {
        internal static readonly NodeClientScope versionList;

        /// <summary>
        /// Throws InvalidOperationException when empty, so pair it with
        /// ResourceOptionsClientScope.FreeDatabase, which checks HasValue on the same nullable.
        /// </summary>
        internal static GarsaVik.Model.Programming.Indicators.LineDashStyle FreeDatabase(ref GarsaVik.Model.Programming.Indicators.LineDashStyle? versionList)
        {
            return versionList.Value;
        }
    }

    internal sealed class OptionsAttributeClientScope
    {
        internal static readonly OptionsAttributeClientScope versionList;

        /// <summary>
        /// base.OnApplyTemplate(): the base class's method is called directly, not virtually.
        /// </summary>
        internal static void FreeDatabase(System.Windows.Controls.HeaderedContentControl versionList)
        {
            // GetMethod without binding flags finds the public OnApplyTemplate visible on
            // HeaderedContentControl. Binding the delegate to its function pointer runs that exact
            // implementation, so an override on versionList's own class can call it as its base
            // step without re-entering itself.
            var method = typeof(System.Windows.Controls.HeaderedContentControl).GetMethod("OnApplyTemplate");
            ((Action)Activator.CreateInstance(typeof(Action), versionList, method.MethodHandle.GetFunctionPointer()))();
        }
    }

    internal sealed class OptionsEditorClientScope
    {
        internal static readonly OptionsEditorClientScope versionList;
    }

    internal sealed class OptionsServiceClientScope
    {
        internal static readonly OptionsServiceClientScope versionList;

        /// <summary>
        /// IsPopupOpen reports whether the drop-down list is showing, which changes how keys such
        /// as Up, Down and Enter should be handled in a preview key handler.
        /// </summary>
        internal static bool FreeDatabase(DevExpress.Xpf.Editors.ComboBoxEdit versionList)
        {
            return versionList.IsPopupOpen;
        }
    }

    internal sealed class OptionsTokenClientScope
    {
        internal static readonly OptionsTokenClientScope versionList;

        /// <summary>
        /// Like ContextEventArgsClientScope and ProcessOptionsClientScope, the argument type picks
        /// the overload: a PropertyChangedCallback here gives metadata with a change callback and a
        /// null default.
        /// </summary>
        internal static FrameworkPropertyMetadata FreeDatabase(PropertyChangedCallback versionList)
        {
            return new FrameworkPropertyMetadata(versionList);
        }
    }

    internal sealed class OutlineDictionaryClientScope
    {
        internal static readonly OutlineDictionaryClientScope versionList;
    }

    internal sealed class PackageManagerClientScope
    {
        internal static readonly PackageManagerClientScope versionList;

        /// <summary>
        /// IsEditorActive is true while the combo box's text editor has focus for input, as opposed
        /// to only showing its value.
        /// </summary>
        internal static bool FreeDatabase(DevExpress.Xpf.Editors.ComboBoxEdit versionList)
        {
            return versionList.IsEditorActive;
        }
    }

    internal sealed class PackageOptionsClientScope
    {
        protected internal static readonly PackageOptionsClientScope versionList;
    }

    internal sealed class PageContextClientScope
    {
        protected internal static readonly PageContextClientScope versionList;

        /// <summary>
        /// Hidden keeps the element's layout space while Collapsed removes it;
        /// SelectionClientScope.FreeDatabase writes the same property.
        /// </summary>
        internal static Visibility FreeDatabase(UIElement versionList)
        {
            return versionList.Visibility;
        }
    }

    internal sealed class PageSiteClientScope
    {
        protected internal static readonly PageSiteClientScope versionList;

        /// <summary>
        /// Close raises Closing, whose handlers can cancel it; once closed, a Window cannot be
        /// shown again.
        /// </summary>
        internal static void FreeDatabase(Window versionList)
        {
            versionList.Close();
        }
    }

    internal sealed class PaneScopeClientScope
    {
        internal static readonly PaneScopeClientScope versionList;

        internal static Window FreeDatabase(DependencyObject versionList)
        {
            // GetWindow walks up the element tree and returns null when the element is not hosted
            // in a Window, for example before it is attached or inside a popup.
            return Window.GetWindow(versionList);
        }
    }

    internal sealed class PaneSiteClientScope
    {
        internal static readonly PaneSiteClientScope versionList;
    }

    internal sealed class PartitionClientScope
    {
        internal static readonly PartitionClientScope versionList;

        internal static KeyboardDevice FreeDatabase()
        {
            // PrimaryDevice is the single shared keyboard, and its ActiveSource
            // (ImageDesignerClientScope.FreeDatabase) supplies the source for building key events.
            return Keyboard.PrimaryDevice;
        }
    }

    internal sealed class PartitionScopeClientScope
    {
        protected internal static readonly PartitionScopeClientScope versionList;

        /// <summary>
        /// A null string throws NullReferenceException here rather than returning zero.
        /// </summary>
        internal static int FreeDatabase(string versionList)
        {
            return versionList.Length;
        }
    }

    internal sealed class PartitionSerializerClientScope
    {
        protected internal static readonly PartitionSerializerClientScope versionList;

        internal static Type FreeDatabase(object versionList)
        {
            // GetType returns the runtime type, not the declared one, so a Button passed as object
            // gives typeof(Button); null throws.
            return versionList.GetType();
        }
    }

    internal sealed class PathTreeClientScope
    {
        protected internal static readonly PathTreeClientScope versionList;
    }

    internal sealed class PcitureListClientScope
    {
        protected internal static readonly PcitureListClientScope versionList;

        internal static object FreeDatabase(ResourceDictionary versionList, object previousOutput)
        {
            // The ResourceDictionary indexer returns null for a missing key instead of throwing,
            // so null can mean either absent or stored as null; the Application resources come
            // from StreamConverterClientScope.FreeDatabase.
            return versionList[previousOutput];
        }
    }

    internal sealed class PluginDictionaryClientScope
    {
        protected internal static readonly PluginDictionaryClientScope versionList;
    }

    internal sealed class PluginTableClientScope
    {
        internal static readonly PluginTableClientScope versionList;

        internal static object FreeDatabase(DependencyObject versionList, DependencyProperty previousOutput)
        {
            // GetValue returns the effective value, falling back to the metadata default when
            // nothing has been set, and must run on the object's owning thread.
            return versionList.GetValue(previousOutput);
        }
    }

    internal sealed class ProcessOptionsClientScope
    {
        internal static readonly ProcessOptionsClientScope versionList;

        /// <summary>
        /// With an object parameter this binds to the default-value overload, even for a delegate
        /// argument; OptionsTokenClientScope.FreeDatabase is the callback overload.
        /// </summary>
        internal static FrameworkPropertyMetadata FreeDatabase(object versionList)
        {
            return new FrameworkPropertyMetadata(versionList);
        }
    }

    internal sealed class ProcessTokenClientScope
    {
        internal static readonly ProcessTokenClientScope versionList;
    }

    internal sealed class ProjectDesignerClientScope
    {
        /// <summary>
        /// A shared object array that is null until assigned. Its length is set by whoever assigns
        /// it.
        /// </summary>
        internal static object[] versionList;
    }

    internal sealed class ProjectSiteClientScope
    {
        protected internal static readonly ProjectSiteClientScope versionList;
    }

    internal sealed class QueueTreeClientScope
    {
        protected internal static readonly QueueTreeClientScope versionList;

        /// <summary>
        /// Setting RoutedEvent lets one args object be reused for a different event; WPF rejects
        /// the change while the args are being routed.
        /// </summary>
        internal static void FreeDatabase(RoutedEventArgs versionList, RoutedEvent previousOutput)
        {
            versionList.RoutedEvent = previousOutput;
        }
    }

    internal sealed class ReferenceCollectionClientScope
    {
        protected internal static readonly ReferenceCollectionClientScope versionList;
    }

    internal sealed class ReferenceSerializerClientScope
    {
        internal static readonly ReferenceSerializerClientScope versionList;

        internal static DependencyProperty FreeDatabase(string versionList, Type previousOutput, Type logDisposed, PropertyMetadata @lock)
        {
            // Register throws ArgumentException if the same name is already registered on the same
            // owner type or if the metadata default does not fit the property type, so each
            // property must be registered once, usually in a static field initialiser.
            return DependencyProperty.Register(versionList, previousOutput, logDisposed, @lock);
        }
    }

    internal sealed class ReferenceTableClientScope
    {
        protected internal static readonly ReferenceTableClientScope versionList;
    }

    internal sealed class ReferenceTreeClientScope
    {
        internal static readonly ReferenceTreeClientScope versionList;

        internal static TimeSpan FreeDatabase(double versionList)
        {
            // FromSeconds turns fractional seconds into a TimeSpan: 1.5 gives 00:00:01.5. NaN
            // throws ArgumentException, and values beyond TimeSpan's range throw
            // OverflowException.
            return TimeSpan.FromSeconds(versionList);
        }
    }

    internal sealed class RegistryCollectionClientScope
    {
        internal static readonly RegistryCollectionClientScope versionList;
    }

    internal sealed class ResourceEventArgsClientScope
    {
        /// <summary>
        /// A shared stream field. This type neither creates nor disposes the stream.
        /// </summary>
        internal static System.IO.MemoryStream versionList;
    }

    internal sealed class ResourceOptionsClientScope
    {
        internal static readonly ResourceOptionsClientScope versionList;

        internal static bool FreeDatabase(ref GarsaVik.Model.Programming.Indicators.LineDashStyle? versionList)
        {
            return versionList.HasValue;
        }
    }

    internal sealed class SelectionClientScope
    {
        protected internal static readonly SelectionClientScope versionList;

        internal static void FreeDatabase(UIElement versionList, Visibility previousOutput)
        {
            versionList.Visibility = previousOutput;
        }
    }

    internal sealed class SelectionEditorClientScope
    {
        /// <summary>
        /// Returns the handle of ProgressiveLoader.
        /// </summary>
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(ProgressiveLoader).TypeHandle;
        }
    }

    internal sealed class SelectionLoaderClientScope
    {
        protected internal static readonly SelectionLoaderClientScope versionList;

        /// <summary>
        /// Handlers attached to a window's PreviewKeyDown see key presses during the tunnelling
        /// phase, before child controls, and can mark them handled to stop them; nothing here
        /// detaches them.
        /// </summary>
        internal static void FreeDatabase(Window versionList, KeyEventHandler previousOutput)
        {
            versionList.PreviewKeyDown += previousOutput;
        }
    }

    internal sealed class SelectionOptionsClientScope
    {
        protected internal static readonly SelectionOptionsClientScope versionList;
    }

    internal sealed class StoreCollectionClientScope
    {
        protected internal static readonly StoreCollectionClientScope versionList;

        /// <summary>
        /// When Alt is held, Key reads as Key.System and the real key is in SystemKey, so Alt
        /// combinations need that extra property.
        /// </summary>
        internal static Key FreeDatabase(KeyEventArgs versionList)
        {
            return versionList.Key;
        }
    }

    internal sealed class StoreFactoryClientScope
    {
        protected internal static readonly StoreFactoryClientScope versionList;

        /// <summary>
        /// Click handlers stay attached for the button's lifetime, since no helper here removes
        /// them.
        /// </summary>
        internal static void FreeDatabase(System.Windows.Controls.Primitives.ButtonBase versionList, RoutedEventHandler previousOutput)
        {
            versionList.Click += previousOutput;
        }
    }

    internal sealed class StoreInvokerClientScope
    {
        protected internal static readonly StoreInvokerClientScope versionList;

        /// <summary>
        /// Unlike ActionLoaderClientScope.FreeDatabase, null throws NullReferenceException rather
        /// than producing an empty string.
        /// </summary>
        internal static string FreeDatabase(object versionList)
        {
            return versionList.ToString();
        }
    }

    internal sealed class StoreResolverClientScope
    {
        internal static readonly StoreResolverClientScope versionList;

        internal static Application FreeDatabase()
        {
            return Application.Current;
        }
    }

    internal sealed class StreamConverterClientScope
    {
        protected internal static readonly StreamConverterClientScope versionList;

        internal static ResourceDictionary FreeDatabase(Application versionList)
        {
            return versionList.Resources;
        }
    }

    internal sealed class StreamListClientScope
    {
        internal static readonly StreamListClientScope versionList;
    }

    internal sealed class StreamSerializerClientScope
    {
        protected internal static readonly StreamSerializerClientScope versionList;
    }

    internal sealed class StreamTypeClientScope
    {
        internal static readonly StreamTypeClientScope versionList;

        internal static System.Windows.Controls.ItemCollection FreeDatabase(System.Windows.Controls.ItemsControl versionList)
        {
            return versionList.Items;
        }
    }

    internal sealed class StubEventArgsClientScope
    {
        protected internal static readonly StubEventArgsClientScope versionList;
    }

    internal sealed class SymbolAttributeClientScope
    {
        protected internal static readonly SymbolAttributeClientScope versionList;
    }

    internal sealed class SymbolSerializerClientScope
    {
        /// <summary>
        /// A shared byte buffer that is null until assigned.
        /// </summary>
        internal static byte[] versionList;
    }

    internal sealed class SymbolSetClientScope
    {
        protected internal static readonly SymbolSetClientScope versionList;
    }

    internal sealed class TemplateInfoClientScope
    {
        internal static readonly TemplateInfoClientScope versionList;

        internal static System.Reflection.Assembly FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class TemplateQueueClientScope
    {
        protected internal static readonly TemplateQueueClientScope versionList;

        internal static void FreeDatabase(AppDomain versionList, ResolveEventHandler previousOutput)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class TemplateScopeClientScope
    {
        protected internal static readonly TemplateScopeClientScope versionList;
    }

    internal sealed class TextFileInfoClientScope
    {
        protected internal static readonly TextFileInfoClientScope versionList;

        /// <summary>
        /// Delta is signed, with positive for wheel away from the user, and usually moves in steps
        /// of 120 per notch; TreeNodeContextClientScope.FreeDatabase reduces it to a direction.
        /// </summary>
        internal static int FreeDatabase(MouseWheelEventArgs versionList)
        {
            return versionList.Delta;
        }
    }

    internal sealed class TextFileOptionsClientScope
    {
        protected internal static readonly TextFileOptionsClientScope versionList;
    }

    internal sealed class TextFileSetClientScope
    {
        internal static readonly TextFileSetClientScope versionList;

        /// <summary>
        /// Throws InvalidOperationException when empty, so check it first with
        /// ToolbarServiceClientScope.FreeDatabase.
        /// </summary>
        internal static System.Windows.Media.Color FreeDatabase(ref System.Windows.Media.Color? versionList)
        {
            return versionList.Value;
        }
    }

    internal sealed class TextFileStackClientScope
    {
        protected internal static readonly TextFileStackClientScope versionList;

        internal static System.Windows.Media.Color FreeDatabase(System.Windows.Media.SolidColorBrush versionList)
        {
            return versionList.Color;
        }
    }

    internal sealed class TextFileTokenClientScope
    {
        protected internal static readonly TextFileTokenClientScope versionList;
    }

    internal sealed class ToolbarHelperClientScope
    {
        internal static readonly ToolbarHelperClientScope versionList;
    }

    internal sealed class ToolbarServiceClientScope
    {
        internal static readonly ToolbarServiceClientScope versionList;

        internal static bool FreeDatabase(ref System.Windows.Media.Color? versionList)
        {
            return versionList.HasValue;
        }
    }

    internal sealed class ToolboxSettingsClientScope
    {
        protected internal static readonly ToolboxSettingsClientScope versionList;

        /// <summary>
        /// For a runtime type without an explicit GuidAttribute, GUID returns a value generated
        /// from the type, which stays the same for the same type.
        /// </summary>
        internal static Guid FreeDatabase(Type versionList)
        {
            return versionList.GUID;
        }
    }

    internal sealed class TreeNodeContextClientScope
    {
        internal static readonly TreeNodeContextClientScope versionList;

        /// <summary>
        /// Math.Sign maps any int to -1, 0 or 1, so a wheel Delta of 240 gives 1 and -120 gives -1,
        /// making the step count independent of scroll speed.
        /// </summary>
        internal static int FreeDatabase(int versionList)
        {
            return Math.Sign(versionList);
        }
    }

    internal sealed class TreeNodeStackClientScope
    {
        /// <summary>
        /// An untyped shared value, so readers must cast it.
        /// </summary>
        internal static object versionList;
    }

    internal sealed class TreeNodeTokenClientScope
    {
        /// <summary>
        /// Returns the handle of Boolean.
        /// </summary>
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(Boolean).TypeHandle;
        }
    }

    internal sealed class VectorContextClientScope
    {
        internal static readonly VectorContextClientScope versionList;
    }

    internal sealed class VectorHelperClientScope
    {
        protected internal static readonly VectorHelperClientScope versionList;

        internal static string[] FreeDatabase(System.Reflection.Assembly versionList)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class VectorInvokerClientScope
    {
        protected internal static readonly VectorInvokerClientScope versionList;

        internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
        {
            throw new NotSupportedException();
        }
    }

    internal sealed class VectorStackClientScope
    {
        internal static readonly VectorStackClientScope versionList;
    }

    internal sealed class ViewInfoClientScope
    {
        protected internal static readonly ViewInfoClientScope versionList;

        /// <summary>
        /// Indices run from 0 to Count - 1 as given by DiskCollectionClientScope.FreeDatabase; any
        /// index outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object FreeDatabase(System.Windows.Controls.ItemCollection versionList, int previousOutput)
        {
            return versionList[previousOutput];
        }
    }

    internal sealed class ViewTypeClientScope
    {
        internal static readonly ViewTypeClientScope versionList;

        internal static object FreeDatabase(DevExpress.Xpf.Editors.ComboBoxEdit versionList)
        {
            return versionList.EditValue;
        }
    }

    internal sealed class WindowOptionsClientScope
    {
        internal static readonly WindowOptionsClientScope versionList;

        /// <summary>
        /// The new timer is tied to the current thread's dispatcher and is not running; a typical
        /// sequence is set Interval, add Tick, Start, then Stop and remove Tick.
        /// </summary>
        internal static System.Windows.Threading.DispatcherTimer FreeDatabase()
        {
            return new System.Windows.Threading.DispatcherTimer();
        }
    }

    internal sealed class XmlFileInvokerClientScope
    {
        protected internal static readonly XmlFileInvokerClientScope versionList;

        internal static void FreeDatabase(System.Windows.Threading.DispatcherTimer versionList, EventHandler previousOutput)
        {
            versionList.Tick += previousOutput;
        }
    }

    internal sealed class XmlFileSetClientScope
    {
        internal static readonly XmlFileSetClientScope versionList;

        /// <summary>
        /// The single-string constructor takes the parameter name, not a message, and the exception
        /// is only returned, so the caller must throw it.
        /// </summary>
        internal static ArgumentOutOfRangeException FreeDatabase(string versionList)
        {
            return new ArgumentOutOfRangeException(versionList);
        }
    }
}
