/*
 * Gives single framework operations named static entry points and declares the dialog contracts
 * that other code uses. Most internal classes hold one static method that does one thing with WPF,
 * Windows Forms, the base class library, NLog or the report types, passing its arguments straight
 * through so results and exceptions come from the wrapped member unchanged. No wrapper method
 * reads or writes shared state, except two that call delegates built once by reflection. Several
 * wrappers work together, such as building a MultiBinding, adding child bindings and a converter,
 * then applying it. SolutionOptionsClientScope hands out the dialog interfaces by forwarding to
 * DialogFactory.
 */
namespace Common.UI
{
	#region ActionInfoClientScope function

	internal sealed class ActionInfoClientScope
	{
		#region Main

		/// <summary>
		/// Reads the caller's variable in place through ref and never writes to it. A stored 0
		/// gives true and only null gives false, so this tests whether a value is present, not
		/// whether it is nonzero.
		/// </summary>
		internal static bool FreeDatabase(ref int? versionList)
		{
			return versionList.HasValue;
		}

		#endregion
	}

	#endregion

	#region ActionTokenClientScope function

	internal sealed class ActionTokenClientScope
	{
		#region Main

		/// <summary>
		/// The pattern depends on the culture the format info came from: en-US gives M/d/yyyy,
		/// while the invariant culture gives MM/dd/yyyy. BuilderTypeClientScope supplies such an
		/// object from a CultureInfo.
		/// </summary>
		internal static string FreeDatabase(System.Globalization.DateTimeFormatInfo versionList)
		{
			return versionList.ShortDatePattern;
		}

		#endregion
	}

	#endregion

	#region ActionTreeFunctionType function

	internal sealed class ActionTreeFunctionType
	{
		#region Main

		/// <summary>
		/// Returns the picker's live collection, not a snapshot, so ranges added to it black out
		/// days in that picker at once. CommandScopeFunctionType tests a date against a collection
		/// of this type.
		/// </summary>
		internal static System.Windows.Controls.CalendarBlackoutDatesCollection FreeDatabase(System.Windows.Controls.DatePicker versionList)
		{
			return versionList.BlackoutDates;
		}

		#endregion
	}

	#endregion

	#region ActivatorCollectionClientScope function

	internal sealed class ActivatorCollectionClientScope
	{
		#region Main

		/// <summary>
		/// Used with ContextInvokerClientScope, which creates a MultiBinding, and
		/// SymbolContextClientScope, which returns its Bindings list, this adds one child binding.
		/// Once the MultiBinding has been applied it is sealed and further changes throw
		/// InvalidOperationException, so every child has to be added first.
		/// </summary>
		internal static void FreeDatabase(System.Collections.ObjectModel.Collection<System.Windows.Data.BindingBase> versionList, System.Windows.Data.BindingBase previousOutput)
		{
			versionList.Add(previousOutput);
		}

		#endregion
	}

	#endregion

	#region ActivatorEditorFunctionType function

	internal sealed class ActivatorEditorFunctionType
	{
		#region Main

		internal static byte[] FreeDatabase(long versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ActivatorEventArgsFunctionType function

	internal sealed class ActivatorEventArgsFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, object previousOutput)
		{
			// Elements below this one that set no DataContext of their own inherit this value, and
			// bindings with no explicit source resolve against it. FileLayoutClientScope makes the
			// same assignment; AspectEventArgsClientScope and OptionsStreamFunctionType read it
			// back.
			versionList.DataContext = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ActivatorHelperClientScope function

	internal sealed class ActivatorHelperClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, bool previousOutput)
		{
			// When true, layout rounds sizes and positions to whole device pixels, which keeps
			// edges from blurring across two pixels; child elements inherit the setting unless
			// they set their own.
			versionList.UseLayoutRounding = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ActivatorLoaderClientScope function

	internal sealed class ActivatorLoaderClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Shell.WindowChrome versionList, double previousOutput)
		{
			// Measured in device-independent units from the top of the window. The band of this
			// height at the top acts as the title bar for dragging once the standard frame is
			// replaced by this chrome.
			versionList.CaptionHeight = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ActivatorTokenClientScope function

	internal sealed class ActivatorTokenClientScope
	{
		#region Main

		internal static double FreeDatabase(System.Windows.Window versionList)
		{
			// Position of the window's top edge on the desktop in device-independent units. The
			// default is NaN until a value is set or the window has been positioned.
			// DatabaseTreeClientScope reads Left the same way.
			return versionList.Top;
		}

		#endregion
	}

	#endregion

	#region ActivatorTreeFunctionType function

	internal sealed class ActivatorTreeFunctionType
	{
		#region Main

		internal static bool FreeDatabase(ref double? versionList)
		{
			// Same presence test as ActionInfoClientScope but for a double?: 0.0 and even NaN
			// count as a value, and only null gives false.
			return versionList.HasValue;
		}

		#endregion
	}

	#endregion

	#region ActivityCollectionClientScope function

	internal sealed class ActivityCollectionClientScope
	{
		#region Main

		internal static double FreeDatabase(System.Windows.Controls.ScrollViewer versionList)
		{
			// The current scroll position, read-only here; SymbolListClientScope changes it
			// through ScrollToVerticalOffset. When the content scrolls by item rather than by
			// pixel, the unit is items instead of device-independent units.
			return versionList.VerticalOffset;
		}

		#endregion
	}

	#endregion

	#region ActivityContextFunctionType function

	internal sealed class ActivityContextFunctionType
	{
		#region Main

		internal static System.DateTime FreeDatabase(ref System.DateTime versionList, int previousOutput)
		{
			// AddMonths keeps the day of month where it can and otherwise clamps to the month's
			// last day: adding 1 month to the 31st of January gives the 28th or 29th of February.
			// Negative counts go back in time. A result outside DateTime's range throws
			// ArgumentOutOfRangeException.
			return versionList.AddMonths(previousOutput);
		}

		#endregion
	}

	#endregion

	#region ActivityLoaderFunctionType function

	internal sealed class ActivityLoaderFunctionType
	{
		#region Main

		internal static void FreeDatabase(object versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ActivityManagerClientScope function

	/// <summary>
	/// Nothing in this class assigns versionList, and it has no initializer and no static
	/// constructor. Because the field is readonly, only an initializer or a static constructor
	/// inside this class could set it, so it reads as null. No constructor is declared, so the
	/// compiler supplies a public parameterless one, reachable only inside this assembly because
	/// the class is internal.
	/// </summary>
	internal sealed class ActivityManagerClientScope
	{
		#region Main

		internal static readonly ActivityManagerClientScope versionList;
        /// <summary>
        /// The class is sealed, so no type can derive from it. Protected internal therefore reaches
        /// no further than internal. Like versionList, this field is never assigned here and reads
        /// as null.
        /// </summary>
        protected internal static readonly ActivityManagerClientScope previousOutput;

		/// <summary>
		/// A topmost window stays above every window that is not topmost, including those of other
		/// applications, until the flag is set back to false.
		/// </summary>
		internal static void SortProcess(System.Windows.Window versionList, bool previousOutput)
		{
			versionList.Topmost = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ActivityOptionsClientScope function
	internal sealed class ActivityOptionsClientScope
	{
		#region Main
		internal static readonly ActivityOptionsClientScope versionList;
		#endregion
	}

	#endregion

	#region ActivityResolverClientScope interface

    /// <summary>
    /// Base contract for the dialog interfaces in this file. Every interface here except
    /// OutlineProviderClientScope derives from it. Owner, Width, BeginInit and EndInit have the
    /// same names and types as members a WPF Window already has, so a Window subclass satisfies
    /// them implicitly. The implementer must write the remaining members.
    /// </summary>
    public interface ActivityResolverClientScope : GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope, GarsaVik.Common.UI.Windows.Dialogs.IPopupWindow
	{
		#region Main

		/// <summary>
		/// Typed as object, so consumers must cast. A direct cast to the wrong type throws
		/// InvalidCastException; `as` yields null instead.
		/// </summary>
		object InsertDatabase { get; set; }

        /// <summary>
        /// If the implementer is a Window, WPF throws InvalidOperationException when Owner is set
        /// to the window itself or to a window that has not been shown yet. Setting Owner has no
        /// effect on a dialog that is already showing until the assignment is made.
        /// </summary>
        System.Windows.Window Owner { get; set; }
		
        /// <summary>
        /// Also typed as object. The same casting rule applies as for InsertDatabase.
        /// </summary>
        object QuoteEditor { get; set; }
        /// <summary>
        /// On a FrameworkElement this is in device-independent units of 1/96 inch. For example, 240
        /// is 240 / 96 = 2.5 inches at any screen DPI. NaN means automatic size. Negative values
        /// and infinity are rejected with ArgumentException.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// With no subscribers the backing delegate is null, so raise it through a null check, such
        /// as CloseDrive?.Invoke(this, EventArgs.Empty). Each subscriber stays reachable for as
        /// long as the dialog is, until it unsubscribes.
        /// </summary>
        event System.EventHandler CloseDrive;

        /// <summary>
        /// Returns bool?, the same shape as Window.ShowDialog, so callers get three outcomes.
        /// Compare with `== true` or `== false`. Casting the result to bool, or reading .Value,
        /// throws InvalidOperationException when it is null.
        /// </summary>
        bool? OpenQueue();

        void SortSolution();

        void AttachOutline();

		#endregion
	}

	#endregion

	#region ActivityTokenFunctionType function

	internal sealed class ActivityTokenFunctionType
	{
		#region Main
		internal static readonly ActivityTokenFunctionType versionList;

		internal static System.IO.MemoryStream FreeDatabase(int versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region AddinDesignerFunctionType function

	internal sealed class AddinDesignerFunctionType
	{
		#region Main

		/// <summary>
		/// Protected internal on a sealed internal class gives no more reach than internal. The
		/// field is never assigned here and reads as null.
		/// </summary>
		protected internal static readonly AddinDesignerFunctionType versionList;

		internal static byte[] FreeDatabase(System.IO.MemoryStream versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region AddinEventArgsClientScope function

	internal sealed class AddinEventArgsClientScope
	{
		#region Main
		internal static readonly AddinEventArgsClientScope versionList;
		#endregion
	}

	#endregion

	#region AddinInvokerFunctionType function

	internal sealed class AddinInvokerFunctionType
	{
		#region Main

		protected internal static readonly AddinInvokerFunctionType versionList;

		#endregion
	}

	#endregion

	#region AddinStackClientScope interface
	/// <summary>
	/// The same two methods as System.ComponentModel.ISupportInitialize, and FrameworkElement
	/// already has them as public members. Calls come in pairs, BeginInit first. On a
	/// FrameworkElement, a second BeginInit before EndInit throws InvalidOperationException, and so
	/// does an EndInit with no BeginInit before it. The Initialized event is raised at EndInit.
	/// </summary>
	public interface AddinStackClientScope
	{
		#region Main

		/// <summary>
		/// Property values set between this call and EndInit are meant to be applied as one batch
		/// when EndInit runs.
		/// </summary>
		void BeginInit();

		/// <summary>
		/// Must follow exactly one BeginInit.
		/// </summary>
		void EndInit();

		#endregion
	}

	#endregion

	#region AddinTypeClientScope function

	internal sealed class AddinTypeClientScope
	{
		#region Main
		internal static readonly AddinTypeClientScope versionList;
		#endregion
	}

	#endregion

	#region AspectEventArgsClientScope function

	internal sealed class AspectEventArgsClientScope
	{
		#region Main
		internal static readonly AspectEventArgsClientScope versionList;

		internal static object FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			return versionList.DataContext;
		}

		#endregion
	}

	#endregion

	#region AspectListClientScope function
	internal sealed class AspectListClientScope
	{
		#region Main
		internal static readonly AspectListClientScope versionList;

		/// <summary>
		/// The arguments are isValid then errorContent. For a passing check the error content is
		/// normally null; for a failing one it is the object the validation error carries, often a
		/// string.
		/// </summary>
		internal static System.Windows.Controls.ValidationResult FreeDatabase(bool versionList, object previousOutput)
		{
			return new System.Windows.Controls.ValidationResult(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region AspectLoaderClientScope function

	internal sealed class AspectLoaderClientScope
	{
		#region Main

		protected internal static readonly AspectLoaderClientScope versionList;

		internal static void FreeDatabase(System.Windows.Input.ICommand versionList, object previousOutput)
		{
			// Runs the command with the parameter exactly as given. MenuManagerClientScope calls
			// CanExecute with a parameter, for code that wants to check before running the
			// command.
			versionList.Execute(previousOutput);
		}

		#endregion
	}

	#endregion

	#region AspectOptionsClientScope function

	internal sealed class AspectOptionsClientScope
	{
		#region Main

		protected internal static readonly AspectOptionsClientScope versionList;

		internal static System.Drawing.Rectangle FreeDatabase(System.Windows.Forms.Screen versionList)
		{
			// WorkingArea leaves out the taskbar and docked toolbars and is in Windows Forms
			// pixels, not WPF device-independent units. At 150 percent display scaling a
			// 1920-pixel-wide area spans 1920 / 1.5 = 1280 WPF units, so convert before comparing
			// with Window.Left or Width.
			return versionList.WorkingArea;
		}

		#endregion
	}

	#endregion

	#region AspectSerializerClientScope function

	internal sealed class AspectSerializerClientScope
	{
		#region Main

		protected internal static readonly AspectSerializerClientScope versionList;

		#endregion
	}

	#endregion

	#region AspectStackClientScope function

	internal sealed class AspectStackClientScope
	{
		#region Main

		protected internal static readonly AspectStackClientScope versionList;

		internal static void FreeDatabase(System.Windows.Controls.HeaderedContentControl versionList, object previousOutput)
		{
			// Header can hold any object: a string is shown as text and a UIElement is shown as
			// itself. ClientResolverClientScope reads the value back.
			versionList.Header = previousOutput;
		}

		#endregion
	}

	#endregion

	#region AspectTokenClientScope function
	internal sealed class AspectTokenClientScope
	{
		#region Main
		internal static readonly AspectTokenClientScope versionList;

		internal static System.Windows.PropertyPath FreeDatabase(object versionList)
		{
			// A string argument is parsed as a path relative to the binding source, for example
			// Name or Items[0].Name; a DependencyProperty argument names that property directly.
			// FormQueueClientScope assigns the result to a Binding.
			return new System.Windows.PropertyPath(versionList);
		}

		#endregion
	}

	#endregion

	#region AssemblyAttributeClientScope function

	internal sealed class AssemblyAttributeClientScope
	{
		#region Main
		protected internal static readonly AssemblyAttributeClientScope versionList;

		internal static bool FreeDatabase(System.Text.RegularExpressions.Regex versionList, string previousOutput)
		{
			// IsMatch searches anywhere in the input unless the pattern is anchored with ^ and $,
			// so the pattern ab matches cab. A null input throws ArgumentNullException.
			// EmulatorTokenClientScope escapes text so that it can be matched literally.
			return versionList.IsMatch(previousOutput);
		}

		#endregion
	}

	#endregion

	#region AssemblyDesignerClientScope function

	internal sealed class AssemblyDesignerClientScope
	{
		#region Main

		protected internal static readonly AssemblyDesignerClientScope versionList;

		internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
		{
			// Writes one entry at Error level on the given logger; whether it reaches a file or
			// other output depends on the NLog targets and rules configured.
			// StreamAttributeClientScope supplies a logger.
			versionList.Error(previousOutput);
		}

		#endregion
	}

	#endregion

	#region AssemblyHelperClientScope interface

    /// <summary>
    /// Deriving from ActivityResolverClientScope already brings in IResultable and
    /// AddinStackClientScope. Listing them again, or reordering the list, does not change what an
    /// implementer must provide.
    /// </summary>
    public interface AssemblyHelperClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        string GenerateBitmap { get; set; }

		#endregion
	}

	#endregion

	#region AssistantCollectionFunctionType function

	internal sealed class AssistantCollectionFunctionType
	{
		#region Main
		protected internal static readonly AssistantCollectionFunctionType versionList;

		internal static System.DateTime FreeDatabase(ReportsCollector.ReportInfo.SendService versionList)
		{
			// Reads UnblockTimeExpiring from a send service, such as the one
			// ToolboxResolverFunctionType returns. The DateTime keeps whatever Kind the service
			// gave it, which matters when it is compared with local times.
			return versionList.UnblockTimeExpiring;
		}

		#endregion
	}

	#endregion

	#region AssistantInfoFunctionType function

	internal sealed class AssistantInfoFunctionType
	{
		#region Main

		protected internal static readonly AssistantInfoFunctionType versionList;

		#endregion
	}

	#endregion

	#region AssistantOptionsClientScope function

	internal sealed class AssistantOptionsClientScope
	{
		#region Main

		internal static readonly AssistantOptionsClientScope versionList;

		internal static double FreeDatabase(decimal versionList)
		{
			// The cast never overflows, because every decimal lies within double's range, but it
			// rounds to the nearest double: 0.1m becomes a double that is only close to one tenth.
			// XmlFileStackFunctionType converts the other way.
			return (double)versionList;
		}

		#endregion
	}

	#endregion

	#region AssistantStackFunctionType function

	internal sealed class AssistantStackFunctionType
	{
		#region Main

		protected internal static readonly AssistantStackFunctionType versionList;

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.UserId = previousOutput;
		}

		#endregion
	}

	#endregion

	#region AssistantStreamClientScope function

	internal sealed class AssistantStreamClientScope
	{
		#region Main

		protected internal static readonly AssistantStreamClientScope versionList;

		internal static bool FreeDatabase(System.Windows.Window versionList)
		{
			// Activate brings the window to the foreground and returns whether that succeeded;
			// false means it did not become the active window.
			// ReferenceResolverClientScope.SortProcess makes the same call.
			return versionList.Activate();
		}

		#endregion
	}

	#endregion

	#region AssistantTableClientScope function

	internal sealed class AssistantTableClientScope
	{
		#region Main
		internal static readonly AssistantTableClientScope versionList;

		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			// Bottom is Y + Height: for new Rect(10, 20, 30, 40) it is 20 + 40 = 60. For
			// Rect.Empty it is negative infinity. DockingPaneTokenClientScope,
			// StubAttributeClientScope and PcitureSiteClientScope read the other three edges.
			return versionList.Bottom;
		}

		#endregion
	}

	#endregion

	#region BitmapEventArgsFunctionType function

	internal sealed class BitmapEventArgsFunctionType
	{
		#region Main

		protected internal static readonly BitmapEventArgsFunctionType versionList;

		internal static int FreeDatabase(string versionList, char previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region BitmapSetFunctionType function

	internal sealed class BitmapSetFunctionType
	{
		#region Main
		internal static readonly BitmapSetFunctionType versionList;

		internal static string FreeDatabase(ref System.DateTime versionList, string previousOutput, System.IFormatProvider logDisposed)
		{
			// Standard single-letter formats and custom patterns both work, and the provider
			// decides month names and separators. An unrecognised single-letter format throws
			// FormatException. XmlFileSettingsClientScope is the same call without a provider,
			// which falls back to the current culture.
			return versionList.ToString(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region BookmarkConverterClientScope function

	internal sealed class BookmarkConverterClientScope
	{
		#region Main
		internal static readonly BookmarkConverterClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList, bool previousOutput)
		{
			// When false the window has no taskbar button of its own.
			versionList.ShowInTaskbar = previousOutput;
		}

		#endregion
	}

	#endregion

	#region BookmarkDesignerClientScope function

	internal sealed class BookmarkDesignerClientScope
	{
		#region Main
		internal static readonly BookmarkDesignerClientScope versionList;

		internal static double FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			// ActualWidth is 0 until the element has been through a layout pass, so reading it in
			// a constructor gives 0; after Loaded or SizeChanged it holds the rendered width.
			// MethodLayoutClientScope returns ActualHeight the same way.
			return versionList.ActualWidth;
		}

		#endregion
	}

	#endregion

	#region BookmarkHelperClientScope function

	internal sealed class BookmarkHelperClientScope
	{
		#region Main

		internal static readonly BookmarkHelperClientScope versionList;

		internal static System.Windows.Window FreeDatabase(System.Windows.Window versionList)
		{
			// Null when the window has no owner. DirectoryQueueClientScope sets the owner.
			return versionList.Owner;
		}

		#endregion
	}

	#endregion

	#region BookmarkOptionsFunctionType function

	internal sealed class BookmarkOptionsFunctionType
	{
		#region Main

		internal static readonly BookmarkOptionsFunctionType versionList;

		#endregion
	}

	#endregion

	#region BookmarkProviderClientScope function

	internal sealed class BookmarkProviderClientScope
	{
		#region Main

		internal static readonly BookmarkProviderClientScope versionList;

		internal static System.ComponentModel.PropertyDescriptorCollection FreeDatabase(object versionList)
		{
			// Returns descriptors for the object's properties, including any that a custom type
			// descriptor adds beyond plain reflection. TextFileDesignerClientScope looks one up by
			// name in the result.
			return System.ComponentModel.TypeDescriptor.GetProperties(versionList);
		}

		#endregion
	}

	#endregion

	#region BookmarkSiteClientScope function

	internal sealed class BookmarkSiteClientScope
	{
		#region Main

		internal static readonly BookmarkSiteClientScope versionList;

		internal static System.Collections.Generic.Dictionary<bool, System.Windows.Input.ICommand> FreeDatabase()
		{
			// A bool key allows at most two entries, one for true and one for false.
			// ReferenceInvokerClientScope adds to such a dictionary and VectorAttributeClientScope
			// reads from it.
			return new System.Collections.Generic.Dictionary<bool, System.Windows.Input.ICommand>();
		}

		#endregion
	}

	#endregion

	#region BookmarkTypeClientScope function

	internal sealed class BookmarkTypeClientScope
	{
		#region Main

		protected internal static readonly BookmarkTypeClientScope versionList;

		internal static void FreeDatabase(System.EventHandler versionList, object previousOutput, System.EventArgs logDisposed)
		{
			// Invokes each handler in the delegate's list in order on the calling thread. A null
			// delegate, meaning no subscribers, throws NullReferenceException, and an exception
			// from one handler stops the later ones from running.
			versionList(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region BuilderCollectionFunctionType function

	internal sealed class BuilderCollectionFunctionType
	{
		#region Main

		internal static readonly BuilderCollectionFunctionType versionList;

		#endregion
	}

	#endregion

	#region BuilderEventArgsClientScope function

	internal sealed class BuilderEventArgsClientScope
	{
		#region Main
		internal static readonly BuilderEventArgsClientScope versionList;

		internal static System.Windows.Forms.Screen FreeDatabase(System.Drawing.Rectangle versionList)
		{
			// Returns the screen that holds the largest part of the rectangle, or the nearest
			// screen when the rectangle touches none, so a window half off one monitor still maps
			// to one screen. AspectOptionsClientScope reads that screen's WorkingArea.
			return System.Windows.Forms.Screen.FromRectangle(versionList);
		}

		#endregion
	}

	#endregion

	#region BuilderFactoryFunctionType function
	internal sealed class BuilderFactoryFunctionType
	{
		#region Main
		protected internal static readonly BuilderFactoryFunctionType versionList;
		#endregion
	}

	#endregion

	#region BuilderScopeClientScope function

	internal sealed class BuilderScopeClientScope
	{
		#region Main
		internal static readonly BuilderScopeClientScope versionList;

		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.MouseButtonEventHandler previousOutput)
		{
			// Adds a handler for the bubbling left-button-down event. StreamContextClientScope
			// removes it; removal matches by method and target, so a new delegate for the same
			// method on the same object also removes the original. ImageManagerClientScope's
			// DragMove needs the left button down, which holds inside such a handler.
			versionList.MouseLeftButtonDown += previousOutput;
		}

		#endregion
	}

	#endregion

	#region BuilderTypeClientScope function
	internal sealed class BuilderTypeClientScope
	{
		#region Main
		protected internal static readonly BuilderTypeClientScope versionList;

		internal static System.Globalization.DateTimeFormatInfo FreeDatabase(System.Globalization.CultureInfo versionList)
		{
			// For a culture from CultureInfo.GetCultureInfo, as PartitionTypeFunctionType returns,
			// this format info is read-only and setting any of its properties throws
			// InvalidOperationException.
			return versionList.DateTimeFormat;
		}

		#endregion
	}

	#endregion

	#region ClientDictionaryFunctionType function
	internal sealed class ClientDictionaryFunctionType
	{
		#region Main
		protected internal static readonly ClientDictionaryFunctionType versionList;

		internal static bool FreeDatabase(string versionList, string previousOutput)
		{
			// Ordinal and case-sensitive: abc contains b but not B. A null search string throws
			// ArgumentNullException, and so does a null receiver through NullReferenceException.
			return versionList.Contains(previousOutput);
		}

		#endregion
	}

	#endregion

	#region ClientFactoryClientScope function
	internal sealed class ClientFactoryClientScope
	{
		#region Main
		internal static readonly ClientFactoryClientScope versionList;

		internal static void FreeDatabase(System.Windows.UIElement versionList, bool previousOutput)
		{
			// When true the element's edges are aligned to device pixels at render time, which
			// keeps thin lines crisp at the cost of small position shifts.
			versionList.SnapsToDevicePixels = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ClientQueueClientScope function

	internal sealed class ClientQueueClientScope
	{
		#region Main

		protected internal static readonly ClientQueueClientScope versionList;

		internal static void FreeDatabase(System.Windows.Media.Imaging.WriteableBitmap versionList, System.Windows.Int32Rect previousOutput, System.Array logDisposed, int @lock, int childLog)
		{
			// Arguments are sourceRect, pixels, stride, offset. Stride is bytes per row, (width ×
			// BitsPerPixel + 7) / 8, so 101 pixels at 24 bits give (2424 + 7) / 8 = 303.
			// LineStreamClientScope, ViewInvokerClientScope and WindowProviderClientScope supply
			// bits per pixel, format and width. An array too short for every row of the rectangle
			// makes the call throw.
			versionList.WritePixels(previousOutput, logDisposed, @lock, childLog);
		}

		#endregion
	}

	#endregion

	#region ClientResolverClientScope function
	internal sealed class ClientResolverClientScope
	{
		#region Main
		protected internal static readonly ClientResolverClientScope versionList;

		internal static object FreeDatabase(System.Windows.Controls.HeaderedContentControl versionList)
		{
			// Returns whatever object was assigned, possibly null, so callers cast it to the type
			// they expect.
			return versionList.Header;
		}

		#endregion
	}

	#endregion

	#region ClientScopeFunctionType function

	internal sealed class ClientScopeFunctionType
	{
		#region Main

		protected internal static readonly ClientScopeFunctionType versionList;

		#endregion
	}

	#endregion

	#region ClientSetClientScope interface

    /// <summary>
    /// Bindings see changes to Value, Volume and IsStopLoss only when PropertyChanged is raised
    /// with the property's exact name. A misspelled name fails silently.
    /// </summary>
    public interface ClientSetClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope, System.ComponentModel.INotifyPropertyChanged
	{
		#region Main

        /// <summary>
        /// Write-only. Nothing on this interface reads the value back, so the caller keeps the
        /// authoritative value and pushes each new one in.
        /// </summary>
        double CurrentPrice { set; }

		/// <summary>
		/// A double cannot hold most decimal fractions exactly. For example, 0.1 + 0.2 gives
		/// 0.30000000000000004, so compare Value against a tolerance rather than with ==.
		/// </summary>
		double Value { get; set; }

        /// <summary>
        /// Volume is decimal while Value and CurrentPrice are double, so moving a number between
        /// them needs an explicit cast. A double-to-decimal cast throws OverflowException for NaN,
        /// for infinity, or for magnitudes beyond about 7.9e28. A decimal-to-double cast can drop
        /// digits: 12345678901234567.89m has more significant digits than a double's 15 to 17, so
        /// the trailing ones are lost.
        /// </summary>
        decimal Volume { get; set; }

        /// <summary>
        /// Three states, and null is distinct from false. Test with `IsStopLoss == true`.
        /// `!IsStopLoss.Value` throws InvalidOperationException when no value is set.
        /// </summary>
        bool? IsStopLoss { get; }

		#endregion
	}

	#endregion

	#region ClientSiteFunctionType function
	internal sealed class ClientSiteFunctionType
	{
		#region Main
		internal static readonly ClientSiteFunctionType versionList;
		#endregion
	}

	#endregion

	#region ClientStreamFunctionType function

	internal sealed class ClientStreamFunctionType
	{
		#region Main

		protected internal static readonly ClientStreamFunctionType versionList;

		internal static bool FreeDatabase(System.Windows.Application versionList)
		{
			// Application.Current, as DriveInvokerClientScope and NetworkScopeFunctionType return
			// it, is null when no WPF Application object exists in the process, so this check
			// comes before any use of it.
			return versionList == null;
		}

		#endregion
	}

	#endregion

	#region ClientTokenFunctionType function
	internal sealed class ClientTokenFunctionType
	{
		#region Main
		internal static readonly ClientTokenFunctionType versionList;
		#endregion
	}

	#endregion

	#region CommandCollectionClientScope function

	internal sealed class CommandCollectionClientScope
	{
		#region Main
		internal static readonly CommandCollectionClientScope versionList;

		internal static System.Globalization.CultureInfo FreeDatabase()
		{
			// CurrentCulture belongs to the calling thread, so another thread can see a different
			// culture. It is what string.Format and DateTime.Parse use when given no provider.
			return System.Globalization.CultureInfo.CurrentCulture;
		}

		#endregion
	}

	#endregion

	#region CommandFunctionType function
	internal sealed class CommandFunctionType
	{
		#region Main
		internal static readonly CommandFunctionType versionList;
		#endregion
	}

	#endregion

	#region CommandListClientScope function
	internal sealed class CommandListClientScope
	{
		#region Main
		internal static readonly CommandListClientScope versionList;

		internal static System.Windows.Controls.DataGridLength FreeDatabase(double versionList)
		{
			// A plain number gives a fixed width in device-independent units: 120 makes a column
			// 120 units wide. ResourceTreeClientScope assigns the result to a column.
			return new System.Windows.Controls.DataGridLength(versionList);
		}

		#endregion
	}

	#endregion

	#region CommandLoaderClientScope function
	internal sealed class CommandLoaderClientScope
	{
		#region Main
		internal static readonly CommandLoaderClientScope versionList;

		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.Media.FontFamily previousOutput)
		{
			// Child elements that set no font family of their own inherit this one.
			versionList.FontFamily = previousOutput;
		}

		#endregion
	}

	#endregion

	#region CommandScopeFunctionType function

	internal sealed class CommandScopeFunctionType
	{
		#region Main

		protected internal static readonly CommandScopeFunctionType versionList;

		internal static bool FreeDatabase(System.Windows.Controls.CalendarBlackoutDatesCollection versionList, System.DateTime previousOutput)
		{
			// True when the date lies inside any blacked-out range of a collection such as the one
			// ActionTreeFunctionType returns.
			return versionList.Contains(previousOutput);
		}

		#endregion
	}

	#endregion

	#region CommandSettingsFunctionType function
	internal sealed class CommandSettingsFunctionType
	{
		#region Main
		protected internal static readonly CommandSettingsFunctionType versionList;

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.UserText = previousOutput;
		}

		#endregion
	}

	#endregion

	#region CommandTableFunctionType function
	internal sealed class CommandTableFunctionType
	{
		#region Main
		protected internal static readonly CommandTableFunctionType versionList;

		internal static char FreeDatabase(string versionList, int previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ComponentEditorFunctionType function
	internal sealed class ComponentEditorFunctionType
	{
		#region Main
		protected internal static readonly ComponentEditorFunctionType versionList;

		internal static void FreeDatabase(System.Windows.Controls.Button versionList, bool previousOutput)
		{
			// An IsCancel button is triggered by the Esc key, and in a window shown with
			// ShowDialog, clicking it also closes the window with DialogResult false.
			// MenuItemStackFunctionType reads the flag.
			versionList.IsCancel = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ComponentServiceFunctionType function
	internal sealed class ComponentServiceFunctionType
	{
		#region Main
		internal static readonly ComponentServiceFunctionType versionList;

		internal static bool FreeDatabase(System.DateTime versionList, System.DateTime previousOutput)
		{
			// Strict less-than on ticks, so two equal instants give false. NetworkListFunctionType
			// is the inclusive form.
			return versionList < previousOutput;
		}

		#endregion
	}

	#endregion

	#region ComponentSettingsClientScope function

	internal sealed class ComponentSettingsClientScope
	{
		#region Main

		internal static readonly ComponentSettingsClientScope versionList;

		internal static void FreeDatabase(System.Windows.UIElement versionList, string previousOutput)
		{
			versionList.Uid = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ComponentTypeFunctionType function

	internal sealed class ComponentTypeFunctionType
	{
		#region Main

		protected internal static readonly ComponentTypeFunctionType versionList;

		internal static byte[] FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ConditionCollectionFunctionType function

	internal sealed class ConditionCollectionFunctionType
	{
		#region Main

		protected internal static readonly ConditionCollectionFunctionType versionList;

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.Locale = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ConditionInvokerClientScope function

	internal sealed class ConditionInvokerClientScope
	{
		#region Main
		internal static readonly ConditionInvokerClientScope versionList;

		internal static System.Windows.Data.BindingExpressionBase FreeDatabase(System.Windows.DependencyObject versionList, System.Windows.DependencyProperty previousOutput, System.Windows.Data.BindingBase logDisposed)
		{
			// Attaches the binding to the property and returns the expression that now drives it,
			// replacing any local value or earlier binding on that property. A MultiBinding passed
			// here must already have a converter or StringFormat, or WPF throws
			// InvalidOperationException.
			return System.Windows.Data.BindingOperations.SetBinding(versionList, previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region ConditionOptionsClientScope interface

    /// <summary>
    /// Both strings may be null unless the implementation initialises them. Callers that
    /// concatenate or compare them should handle null.
    /// </summary>
    public interface ConditionOptionsClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        string ViewCondition { get; set; }

        string PublishSolution { get; set; }

		#endregion
	}

	#endregion

	#region ConditionScopeClientScope function
	internal sealed class ConditionScopeClientScope
	{
		#region Main

		protected internal static readonly ConditionScopeClientScope versionList;

		#endregion
	}

	#endregion

	#region ConditionSerializerFunctionType function
	internal sealed class ConditionSerializerFunctionType
	{
		#region Main
		protected internal static readonly ConditionSerializerFunctionType versionList;
		#endregion
	}

	#endregion

	#region ConditionServiceClientScope function

	internal sealed class ConditionServiceClientScope
	{
		#region Main

		protected internal static readonly ConditionServiceClientScope versionList;

		internal static void FreeDatabase(System.Windows.Shell.WindowChrome versionList, System.Windows.Thickness previousOutput)
		{
			// Width of the band along each edge that still resizes the window when the standard
			// frame has been replaced by this chrome.
			versionList.ResizeBorderThickness = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ConditionSettingsClientScope function

	internal sealed class ConditionSettingsClientScope
	{
		#region Main
		internal static readonly ConditionSettingsClientScope versionList;

		internal static System.Windows.Media.Imaging.WriteableBitmap FreeDatabase(System.Windows.Media.Imaging.BitmapSource versionList)
		{
			// Builds a new editable bitmap from the source's pixels and leaves the source
			// unchanged; ClientQueueClientScope writes pixels into the result.
			return new System.Windows.Media.Imaging.WriteableBitmap(versionList);
		}

		#endregion
	}

	#endregion

	#region ConfigInvokerFunctionType function

	internal sealed class ConfigInvokerFunctionType
	{
		#region Main
		internal static readonly ConfigInvokerFunctionType versionList;

		internal static string FreeDatabase()
		{
			// Windows Forms takes this from the version attributes of the entry assembly, not from
			// the assembly that contains this class.
			return System.Windows.Forms.Application.ProductVersion;
		}

		#endregion
	}

	#endregion

	#region ConfigLoaderClientScope function

	internal sealed class ConfigLoaderClientScope
	{
		#region Main

		protected internal static readonly ConfigLoaderClientScope versionList;

		internal static System.Windows.Controls.DataGridColumn FreeDatabase(System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.DataGridColumn> versionList, int previousOutput)
		{
			// The index must lie from 0 to Count − 1, as ProcessInfoClientScope reports Count, or
			// ArgumentOutOfRangeException is thrown. FormTypeClientScope supplies the column
			// collection.
			return versionList[previousOutput];
		}

		#endregion
	}

	#endregion

	#region ConfigOptionsFunctionType function

	internal sealed class ConfigOptionsFunctionType
	{
		#region Main
		internal static readonly ConfigOptionsFunctionType versionList;
		#endregion
	}

	#endregion

	#region ConfigServiceFunctionType function
	internal sealed class ConfigServiceFunctionType
	{
		#region Main
		internal static readonly ConfigServiceFunctionType versionList;
		#endregion
	}

	#endregion

	#region ConfigStreamFunctionType function

	internal sealed class ConfigStreamFunctionType
	{
		#region Main
		internal static readonly ConfigStreamFunctionType versionList;
		#endregion
	}

	#endregion

	#region ConnectionInfoClientScope function
	internal sealed class ConnectionInfoClientScope
	{
		#region Main
		internal static readonly ConnectionInfoClientScope versionList;

		internal static double FreeDatabase(ref System.Windows.GridLength versionList)
		{
			// Value is only meaningful with its unit: GridLength.Auto reports 1, and a 2* length
			// reports 2, which is a share of the leftover space rather than a size.
			// GroupTreeClientScope tells star lengths apart.
			return versionList.Value;
		}

		#endregion
	}

	#endregion

	#region ConnectionLoaderClientScope function

	internal sealed class ConnectionLoaderClientScope
	{
		#region Main
		internal static readonly ConnectionLoaderClientScope versionList;

		internal static bool? FreeDatabase(System.Windows.Window versionList)
		{
			// Blocks until the window closes and returns its DialogResult. A window that is
			// already visible throws InvalidOperationException. OutlineConverterClientScope reads
			// DialogResult afterwards.
			return versionList.ShowDialog();
		}

		#endregion
	}

	#endregion

	#region ConnectionProviderFunctionType function
	internal sealed class ConnectionProviderFunctionType
	{
		#region Main
		protected internal static readonly ConnectionProviderFunctionType versionList;
		#endregion
	}

	#endregion

	#region ConnectionSetClientScope function

	internal sealed class ConnectionSetClientScope
	{
		#region Main

		internal static readonly ConnectionSetClientScope versionList;
		/// <summary>
		/// Same as versionList: readonly and not assigned in this class, so it reads as null.
		/// Protected internal gives no more reach than internal on a sealed class.
		/// </summary>
		protected internal static readonly ConnectionSetClientScope previousOutput;

		internal static object ClearSymbol(System.Windows.Controls.ContentControl versionList)
		{
			// Returns the content as assigned, possibly null. SortProcess below makes the same
			// read under another name.
			return versionList.Content;
		}

		internal static object SortProcess(System.Windows.Controls.ContentControl versionList)
		{
			return versionList.Content;
		}

		#endregion
	}

	#endregion

	#region ConnectionSiteFunctionType function

	internal sealed class ConnectionSiteFunctionType
	{
		#region Main

		protected internal static readonly ConnectionSiteFunctionType versionList;

		internal static bool? FreeDatabase(System.Windows.Controls.Primitives.ToggleButton versionList)
		{
			// Null is the indeterminate state, which a click produces only when IsThreeState is
			// true; ControlTreeFunctionType sets the value.
			return versionList.IsChecked;
		}

		#endregion
	}

	#endregion

	#region ContextContextFunctionType function
	internal sealed class ContextContextFunctionType
	{
		#region Main
		internal static readonly ContextContextFunctionType versionList;
		#endregion
	}

	#endregion

	#region ContextDesignerClientScope function

	internal sealed class ContextDesignerClientScope
	{
		#region Main

		protected internal static readonly ContextDesignerClientScope versionList;

		internal static object FreeDatabase(System.Windows.RoutedEventArgs versionList)
		{
			// OriginalSource is the element where the event started, which may be a part inside a
			// control's template, while Source is adjusted to the element whose handler is
			// running.
			return versionList.OriginalSource;
		}

		#endregion
	}

	#endregion

	#region ContextEditorClientScope function
	internal sealed class ContextEditorClientScope
	{
		#region Main
		internal static readonly ContextEditorClientScope versionList;

		internal static void FreeDatabase(System.Windows.DependencyObject versionList, System.Windows.Media.TextFormattingMode previousOutput)
		{
			// Display snaps glyphs to pixels, which suits small static text; Ideal keeps glyph
			// layout independent of pixels. The attached value is inherited by descendants, as are
			// the hinting and rendering modes set through TreeNodeScopeClientScope and
			// ServerSerializerClientScope.
			System.Windows.Media.TextOptions.SetTextFormattingMode(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region ContextInvokerClientScope function
	internal sealed class ContextInvokerClientScope
	{
		#region Main

		internal static readonly ContextInvokerClientScope versionList;

		internal static System.Windows.Data.MultiBinding FreeDatabase()
		{
			// A new MultiBinding has no children and no converter. Before it is applied it needs a
			// converter, set through ProjectLayoutClientScope, or a StringFormat; without either,
			// applying it throws InvalidOperationException.
			return new System.Windows.Data.MultiBinding();
		}

		#endregion
	}

	#endregion

	#region ContextListFunctionType function
	internal sealed class ContextListFunctionType
	{
		#region Main
		internal static readonly ContextListFunctionType versionList;

		internal static System.DateTime FreeDatabase(ref System.DateTime versionList)
		{
			// Kind decides the result: a Local value comes back unchanged, while Utc and
			// Unspecified are both treated as UTC. At UTC+3, 12:00 UTC becomes 15:00 Local.
			// ReferenceServiceFunctionType makes the same call.
			return versionList.ToLocalTime();
		}

		#endregion
	}

	#endregion

	#region ContextQueueClientScope function

	internal sealed class ContextQueueClientScope
	{
		#region Main

		internal static readonly ContextQueueClientScope versionList;

		#endregion
	}

	#endregion

	#region ContextScopeClientScope function
	internal sealed class ContextScopeClientScope
	{
		#region Main
		internal static readonly ContextScopeClientScope versionList;

		internal static bool FreeDatabase(object versionList, object previousOutput)
		{
			// Static Equals: two nulls give true, one null gives false, otherwise the first
			// argument's Equals decides. A boxed int 1 and a boxed long 1 are not equal because
			// their types differ. PartitionCollectionClientScope compares identity instead.
			return object.Equals(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region ControlAttributeClientScope interface

    /// <summary>
    /// Also inherits GenerateBitmap through AssemblyHelperClientScope. An implementation can
    /// therefore be used through a reference of either interface type.
    /// </summary>
    public interface ControlAttributeClientScope : AssemblyHelperClientScope, ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        string GeneratePciture { get; set; }

        string ClearCommand { get; set; }

        bool UnregisterOutline { get; set; }

		#endregion
	}

	#endregion

	#region ControlDictionaryFunctionType function
	internal sealed class ControlDictionaryFunctionType
	{
		#region Main
		internal static readonly ControlDictionaryFunctionType versionList;
		#endregion
	}

	#endregion

	#region ControlInvokerFunctionType function

	internal sealed class ControlInvokerFunctionType
	{
		#region Main
		internal static readonly ControlInvokerFunctionType versionList;

		internal static double FreeDatabase(ref double? versionList)
		{
			// Null turns into 0.0, so a missing value and a real zero cannot be told apart
			// afterwards; ActivatorTreeFunctionType tests presence first. PaneQueueClientScope
			// does the same conversion.
			return versionList.GetValueOrDefault();
		}

		#endregion
	}

	#endregion

	#region ControlProviderFunctionType function
	internal sealed class ControlProviderFunctionType
	{
		#region Main
		internal static readonly ControlProviderFunctionType versionList;
		#endregion
	}

	#endregion

	#region ControlResolverFunctionType function

	internal sealed class ControlResolverFunctionType
	{
		#region Main
		internal static readonly ControlResolverFunctionType versionList;

		internal static bool FreeDatabase(ref bool? versionList)
		{
			// Null and false both give false. FileContextClientScope makes the same call, and
			// TemplateDictionaryClientScope tests whether a value is present at all.
			return versionList.GetValueOrDefault();
		}

		#endregion
	}

	#endregion

	#region ControlSettingsClientScope function

	internal sealed class ControlSettingsClientScope
	{
		#region Main

		protected internal static readonly ControlSettingsClientScope versionList;

		internal static void FreeDatabase(System.Windows.Data.Binding versionList, System.Windows.Data.BindingMode previousOutput)
		{
			// BindingMode.Default uses the target property's own default, which is two-way for
			// TextBox.Text and one-way for most other properties. Changing the mode after the
			// binding is in use throws InvalidOperationException.
			versionList.Mode = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ControlTreeFunctionType function

	internal sealed class ControlTreeFunctionType
	{
		#region Main

		protected internal static readonly ControlTreeFunctionType versionList;

		internal static void FreeDatabase(System.Windows.Controls.Primitives.ToggleButton versionList, bool? previousOutput)
		{
			// Assigning null shows the indeterminate state even when IsThreeState is false; that
			// flag only governs what clicks produce.
			versionList.IsChecked = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DatabaseInvokerClientScope function

	internal sealed class DatabaseInvokerClientScope
	{
		#region Main
		internal static readonly DatabaseInvokerClientScope versionList;

		internal static double FreeDatabase(ref System.Windows.Size versionList)
		{
			// Height of a Size; Size.Empty stores negative infinity here.
			// ReferenceFactoryClientScope reads Width.
			return versionList.Height;
		}

		#endregion
	}

	#endregion

	#region DatabaseOptionsFunctionType function
	internal sealed class DatabaseOptionsFunctionType
	{
		#region Main
		protected internal static readonly DatabaseOptionsFunctionType versionList;

		internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region DatabaseSettingsClientScope function

	internal sealed class DatabaseSettingsClientScope
	{
		#region Main
		protected internal static readonly DatabaseSettingsClientScope versionList;
		#endregion
	}

	#endregion

	#region DatabaseTableFunctionType function
	internal sealed class DatabaseTableFunctionType
	{
		#region Main
		internal static readonly DatabaseTableFunctionType versionList;

		internal static string FreeDatabase()
		{
			// Free-form text describing the running operating system, with no fixed layout, so it
			// suits display and logs rather than parsing.
			return System.Runtime.InteropServices.RuntimeInformation.OSDescription;
		}

		#endregion
	}

	#endregion

	#region DatabaseTokenFunctionType function
	internal sealed class DatabaseTokenFunctionType
	{
		#region Main
		protected internal static readonly DatabaseTokenFunctionType versionList;
		#endregion
	}

	#endregion

	#region DatabaseTreeClientScope function

	internal sealed class DatabaseTreeClientScope
	{
		#region Main
		internal static readonly DatabaseTreeClientScope versionList;

		internal static double FreeDatabase(System.Windows.Window versionList)
		{
			// Left edge of the window on the desktop in device-independent units, NaN by default
			// like Top.
			return versionList.Left;
		}

		#endregion
	}

	#endregion

	#region DeploymentServiceClientScope function
	internal sealed class DeploymentServiceClientScope
	{
		#region Main
		internal static readonly DeploymentServiceClientScope versionList;

		internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
		{
			// Integer height of a Windows Forms rectangle, such as a screen working area from
			// AspectOptionsClientScope; ServerListClientScope reads the width.
			return versionList.Height;
		}

		#endregion
	}

	#endregion

	#region DeploymentSetFunctionType function
	internal sealed class DeploymentSetFunctionType
	{
		#region Main
		protected internal static readonly DeploymentSetFunctionType versionList;

		internal static void FreeDatabase(System.Windows.Controls.DatePicker versionList, System.Windows.RoutedEventHandler previousOutput)
		{
			// CalendarClosed fires when the picker's drop-down calendar closes;
			// DeviceDesignerFunctionType subscribes to CalendarOpened.
			versionList.CalendarClosed += previousOutput;
		}

		#endregion
	}

	#endregion

	#region DeploymentStackFunctionType function

	internal sealed class DeploymentStackFunctionType
	{
		#region Main

		internal static readonly DeploymentStackFunctionType versionList;

		#endregion
	}

	#endregion

	#region DeploymentTreeClientScope function

	internal sealed class DeploymentTreeClientScope
	{
		#region Main

		protected internal static readonly DeploymentTreeClientScope versionList;

		#endregion
	}

	#endregion

	#region DeviceContextClientScope function

	internal sealed class DeviceContextClientScope
	{
		#region Main
		internal static readonly DeviceContextClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList)
		{
			// Shows the window and returns at once, unlike ShowDialog through
			// ConnectionLoaderClientScope. Calling it on a window that has already been closed
			// throws InvalidOperationException.
			versionList.Show();
		}

		#endregion
	}

	#endregion

	#region DeviceDesignerFunctionType function

	internal sealed class DeviceDesignerFunctionType
	{
		#region Main

		protected internal static readonly DeviceDesignerFunctionType versionList;

		internal static void FreeDatabase(System.Windows.Controls.DatePicker versionList, System.Windows.RoutedEventHandler previousOutput)
		{
			versionList.CalendarOpened += previousOutput;
		}

		#endregion
	}

	#endregion

	#region DeviceFactoryFunctionType function

	internal sealed class DeviceFactoryFunctionType
	{
		#region Main

		protected internal static readonly DeviceFactoryFunctionType versionList;

		#endregion
	}

	#endregion

	#region DeviceHelperFunctionType function

	internal sealed class DeviceHelperFunctionType
	{
		#region Main

		protected internal static readonly DeviceHelperFunctionType versionList;

		#endregion
	}

	#endregion

	#region DeviceInvokerFunctionType function

	internal sealed class DeviceInvokerFunctionType
	{
		#region Main

		internal static readonly DeviceInvokerFunctionType versionList;

		#endregion
	}

	#endregion

	#region DeviceLoaderClientScope function

	internal sealed class DeviceLoaderClientScope
	{
		#region Main
		internal static readonly DeviceLoaderClientScope versionList;

		internal static int FreeDatabase(ref int? versionList)
		{
			// Null becomes 0, so a missing number and a real 0 look the same afterwards;
			// PluginContextClientScope does the same.
			return versionList.GetValueOrDefault();
		}

		#endregion
	}

	#endregion

	#region DeviceOptionsClientScope function
	internal sealed class DeviceOptionsClientScope
	{
		#region Main
		internal static readonly DeviceOptionsClientScope versionList;

		internal static void FreeDatabase(ref System.Windows.Point versionList, double previousOutput)
		{
			// The ref is needed: Point is a struct, so without it the method would change a copy
			// and the caller's point would keep its old Y. DriveProviderClientScope sets X the
			// same way.
			versionList.Y = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DeviceSettingsClientScope function
	internal sealed class DeviceSettingsClientScope
	{
		#region Main
		internal static readonly DeviceSettingsClientScope versionList;

		internal static System.ComponentModel.PropertyChangedEventArgs FreeDatabase(string versionList)
		{
			// A null or empty name tells WPF bindings that every property may have changed.
			// StreamTokenClientScope invokes a handler with arguments like these.
			return new System.ComponentModel.PropertyChangedEventArgs(versionList);
		}

		#endregion
	}

	#endregion

	#region DeviceStreamFunctionType function

	internal sealed class DeviceStreamFunctionType
	{
		#region Main
		internal static readonly DeviceStreamFunctionType versionList;

		internal static System.Reflection.Assembly FreeDatabase(string versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region DeviceTreeClientScope function
	internal sealed class DeviceTreeClientScope
	{
		#region Main

		protected internal static readonly DeviceTreeClientScope versionList;

		#endregion
	}

	#endregion

	#region DialogEventArgsClientScope function

	internal sealed class DialogEventArgsClientScope
	{
		#region Main

		protected internal static readonly DialogEventArgsClientScope versionList;

		internal static int FreeDatabase(System.Windows.WindowCollection versionList)
		{
			// Count of a window collection, such as the owned windows from
			// FunctionDesignerClientScope; ResourceInfoClientScope indexes into it from 0 to Count
			// − 1.
			return versionList.Count;
		}

		#endregion
	}

	#endregion

	#region DialogHelperClientScope function

	internal sealed class DialogHelperClientScope
	{
		#region Main

		protected internal static readonly DialogHelperClientScope versionList;

		internal static double? FreeDatabase(System.Windows.Media.Animation.Clock versionList)
		{
			// Progress of the current iteration from 0 to 1, or null while the clock is stopped.
			return versionList.CurrentProgress;
		}

		#endregion
	}

	#endregion

	#region DialogInvokerClientScope function

	internal sealed class DialogInvokerClientScope
	{
		#region Main

		protected internal static readonly DialogInvokerClientScope versionList;

		internal static System.Reflection.Assembly FreeDatabase(System.Type versionList)
		{
			// The assembly that defines the type, which DirectoryTypeClientScope can pass on to
			// build a ResourceManager.
			return versionList.Assembly;
		}

		#endregion
	}

	#endregion

	#region DialogProviderClientScope interface
    /// <summary>
    /// IncreaseXmlFile is the only member added to the base contract, and it is read-only to
    /// callers.
    /// </summary>
    public interface DialogProviderClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main
        /// <summary>
        /// Get-only, so the implementation decides the value. An enum-typed property can still hold
        /// a number outside the declared members, and it holds 0 when never set. Use Enum.IsDefined
        /// to check before switching on it.
        /// </summary>
        GarsaVik.Common.UI.Windows.Models.ChooseAddingIndicatorType IncreaseXmlFile { get; }

		#endregion
	}

	#endregion

	#region DialogTableClientScope function
	internal sealed class DialogTableClientScope
	{
		#region Main
		internal static readonly DialogTableClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.Shell.WindowChrome previousOutput)
		{
			// Attaches the chrome to the window. ServerCollectionClientScope creates one, and
			// other wrappers here set its caption height, resize border, glass frame, corner
			// radius and caption buttons.
			System.Windows.Shell.WindowChrome.SetWindowChrome(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region DirectoryClientScope function
	internal sealed class DirectoryClientScope
	{
		#region Main
		internal static readonly DirectoryClientScope versionList;

		internal static bool FreeDatabase(ref System.DateTime? versionList)
		{
			// NodeScopeClientScope turns a missing value into DateTime.MinValue, so test presence
			// here first when MinValue could also be a real value.
			return versionList.HasValue;
		}

		#endregion
	}

	#endregion

	#region DirectoryDictionaryFunctionType function

	internal sealed class DirectoryDictionaryFunctionType
	{
		#region Main

		protected internal static readonly DirectoryDictionaryFunctionType versionList;

		#endregion
	}

	#endregion

	#region DirectoryEventArgsFunctionType function

	internal sealed class DirectoryEventArgsFunctionType
	{
		#region Main

		protected internal static readonly DirectoryEventArgsFunctionType versionList;

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.ClientTime = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DirectoryInfoFunctionType function

	internal sealed class DirectoryInfoFunctionType
	{
		#region Main

		internal static readonly DirectoryInfoFunctionType versionList;

		#endregion
	}

	#endregion

	#region DirectoryOptionsClientScope function

	internal sealed class DirectoryOptionsClientScope
	{
		#region Main

		protected internal static readonly DirectoryOptionsClientScope versionList;

		internal static string FreeDatabase(System.Reflection.MemberInfo versionList)
		{
			// The name alone, without the declaring type: a property Price gives Price.
			// ViewStreamClientScope gets the member from a MemberExpression, and
			// PageProviderClientScope tells properties from fields.
			return versionList.Name;
		}

		#endregion
	}

	#endregion

	#region DirectoryQueueClientScope function

	internal sealed class DirectoryQueueClientScope
	{
		#region Main
		internal static readonly DirectoryQueueClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.Window previousOutput)
		{
			// An owned window stays above its owner, minimizes with it and closes when it closes.
			// BookmarkHelperClientScope reads the owner back.
			versionList.Owner = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DirectorySettingsClientScope function
	internal sealed class DirectorySettingsClientScope
	{
		#region Main

		protected internal static readonly DirectorySettingsClientScope versionList;

		internal static System.Windows.Input.MouseButtonState FreeDatabase(System.Windows.Input.MouseButtonEventArgs versionList)
		{
			// Pressed or Released, for the button that raised the event.
			return versionList.ButtonState;
		}

		#endregion
	}

	#endregion

	#region DirectoryTypeClientScope function
	internal sealed class DirectoryTypeClientScope
	{
		#region Main
		internal static readonly DirectoryTypeClientScope versionList;

		internal static System.Resources.ResourceManager FreeDatabase(string versionList, System.Reflection.Assembly previousOutput)
		{
			// The base name is the resource root without culture or the .resources suffix, usually
			// a namespace followed by a class name. A wrong name is not caught here; later lookups
			// throw MissingManifestResourceException.
			return new System.Resources.ResourceManager(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region DiskInfoFunctionType function
	internal sealed class DiskInfoFunctionType
	{
		#region Main

		protected internal static readonly DiskInfoFunctionType versionList;

		internal static int FreeDatabase(string versionList)
		{
			// Counts UTF-16 code units, so a character outside the Basic Multilingual Plane counts
			// as 2. A null string throws NullReferenceException.
			return versionList.Length;
		}

		#endregion
	}

	#endregion

	#region DiskOptionsClientScope function

	internal sealed class DiskOptionsClientScope
	{
		#region Main

		protected internal static readonly DiskOptionsClientScope versionList;

		internal static void FreeDatabase(System.Windows.RoutedEventArgs versionList, bool previousOutput)
		{
			// Marking the event handled stops later handlers on the route from running unless they
			// were added with handledEventsToo.
			versionList.Handled = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DiskSettingsFunctionType function

	internal sealed class DiskSettingsFunctionType
	{
		#region Main

		protected internal static readonly DiskSettingsFunctionType versionList;

		internal static int FreeDatabase(System.IO.Stream versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region DiskSiteClientScope function
	internal sealed class DiskSiteClientScope
	{
		#region Main

		protected internal static readonly DiskSiteClientScope versionList;

		internal static double FreeDatabase(System.Windows.Controls.ScrollViewer versionList)
		{
			// Horizontal counterpart of ActivityCollectionClientScope; FunctionTreeClientScope
			// scrolls to a new horizontal offset.
			return versionList.HorizontalOffset;
		}

		#endregion
	}

	#endregion

	#region DiskStackClientScope function
	internal sealed class DiskStackClientScope
	{
		#region Main
		protected internal static readonly DiskStackClientScope versionList;

		internal static System.Windows.Size FreeDatabase(System.Windows.UIElement versionList)
		{
			// Zero until Measure has run; SolutionDictionaryClientScope calls Measure, after which
			// this holds the size the element asked for.
			return versionList.DesiredSize;
		}

		#endregion
	}

	#endregion

	#region DiskStreamFunctionType function

	internal sealed class DiskStreamFunctionType
	{
		#region Main

		protected internal static readonly DiskStreamFunctionType versionList;

		internal static void FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList, byte[] previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region DockingPaneHelperClientScope function
	internal sealed class DockingPaneHelperClientScope
	{
		#region Main
		internal static readonly DockingPaneHelperClientScope versionList;
		#endregion
	}

	#endregion

	#region DockingPaneSetClientScope function

	internal sealed class DockingPaneSetClientScope
	{
		#region Main

		protected internal static readonly DockingPaneSetClientScope versionList;

		internal static void FreeDatabase(System.Windows.Controls.DataGrid versionList, System.Windows.Controls.ScrollBarVisibility previousOutput)
		{
			// Auto shows the bar only when content overflows, while Disabled also turns off
			// horizontal scrolling. ToolbarAttributeClientScope sets the vertical bar.
			versionList.HorizontalScrollBarVisibility = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DockingPaneTokenClientScope function
	internal sealed class DockingPaneTokenClientScope
	{
		#region Main
		internal static readonly DockingPaneTokenClientScope versionList;

		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			// Left is X: for new Rect(10, 20, 30, 40) it is 10, and Right is 10 + 30 = 40.
			return versionList.Left;
		}

		#endregion
	}

	#endregion

	#region DomainClientScope function
	internal sealed class DomainClientScope
	{
		#region Main

		protected internal static readonly DomainClientScope versionList;

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, System.Windows.Style previousOutput)
		{
			// Replaces the whole style, so setters from the previous style stop applying while
			// local values stay. A style that has been applied is sealed and cannot be edited
			// afterwards.
			versionList.Style = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DomainDesignerFunctionType function

	internal sealed class DomainDesignerFunctionType
	{
		#region Main
		internal static readonly DomainDesignerFunctionType versionList;
		#endregion
	}

	#endregion

	#region DomainSetFunctionType function
	internal sealed class DomainSetFunctionType
	{
		#region Main
		internal static readonly DomainSetFunctionType versionList;

		internal static double FreeDatabase(double versionList, double previousOutput)
		{
			// Pow(2, 10) is 1024. A negative base with a fractional exponent gives NaN: Pow(-8,
			// 1.0 / 3) is NaN, not -2. Any base raised to 0 gives 1, even NaN.
			return System.Math.Pow(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region DomainSettingsClientScope function
	internal sealed class DomainSettingsClientScope
	{
		#region Main

		internal static readonly DomainSettingsClientScope versionList;
		/// <summary>
		/// Readonly and never assigned in this class, so it reads as null. It is reachable
		/// throughout the assembly and nowhere else.
		/// </summary>
		protected internal static readonly DomainSettingsClientScope previousOutput;

		internal static void ClearSymbol(System.Windows.DependencyObject versionList, System.Windows.DependencyProperty previousOutput, object logDisposed)
		{
			// Sets a local value, which outranks style setters and inherited values. A value whose
			// type does not fit the property throws ArgumentException. SortProcess below does
			// exactly the same.
			versionList.SetValue(previousOutput, logDisposed);
		}

		internal static void SortProcess(System.Windows.DependencyObject versionList, System.Windows.DependencyProperty previousOutput, object logDisposed)
		{
			versionList.SetValue(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region DomainTypeClientScope function
	internal sealed class DomainTypeClientScope
	{
		#region Main
		protected internal static readonly DomainTypeClientScope versionList;

		internal static double FreeDatabase(System.Windows.Controls.DataGridColumn versionList)
		{
			// Rendered width of the column after layout; ResourceTreeClientScope sets the
			// requested width.
			return versionList.ActualWidth;
		}

		#endregion
	}

	#endregion

	#region DriveConverterClientScope interface

    /// <summary>
    /// Two of these dates are nullable and two are not. With lifted operators, &lt;, &gt;, &lt;=
    /// and &gt;= all give false when either side is null, so `EnableStore &lt; DetachLine` is false
    /// if either is unset. An unset non-nullable DateTime holds DateTime.MinValue rather than null.
    /// </summary>
    public interface DriveConverterClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        /// <summary>
        /// May be null, meaning no value. Use HasValue before reading .Value, which throws
        /// InvalidOperationException when empty.
        /// </summary>
        System.DateTime? EnableStore { get; set; }

        /// <summary>
        /// Same nullable rules as EnableStore.
        /// </summary>
        System.DateTime? DetachLine { get; set; }

        /// <summary>
        /// DateTime comparisons use ticks only and ignore Kind. A Local and a Utc value for the
        /// same instant compare as different unless one is converted first.
        /// </summary>
        System.DateTime BuildPartition { get; set; }

        /// <summary>
        /// Non-nullable, like BuildPartition, so an "unset" value cannot be told apart from
        /// DateTime.MinValue.
        /// </summary>
        System.DateTime InsertMenuItem { get; set; }

		#endregion
	}

	#endregion

	#region DriveInfoFunctionType function

	internal sealed class DriveInfoFunctionType
	{
		#region Main
		internal static readonly DriveInfoFunctionType versionList;

		internal static System.Windows.IInputElement FreeDatabase(System.Windows.IInputElement versionList)
		{
			// Returns the element that has keyboard focus after the request, which differs from
			// the argument when focus was refused, for example for an element that is not
			// focusable. SolutionFunctionType focuses through UIElement.Focus instead.
			return System.Windows.Input.Keyboard.Focus(versionList);
		}

		#endregion
	}

	#endregion

	#region DriveInvokerClientScope function

	internal sealed class DriveInvokerClientScope
	{
		#region Main
		internal static readonly DriveInvokerClientScope versionList;

		internal static System.Windows.Application FreeDatabase()
		{
			// May be null; ClientStreamFunctionType tests for that, and PluginStreamClientScope
			// reads MainWindow from the result.
			return System.Windows.Application.Current;
		}

		#endregion
	}

	#endregion

	#region DriveProviderClientScope function

	internal sealed class DriveProviderClientScope
	{
		#region Main
		internal static readonly DriveProviderClientScope versionList;

		internal static void FreeDatabase(ref System.Windows.Point versionList, double previousOutput)
		{
			// Same ref reasoning as DeviceOptionsClientScope: without ref the X change would land
			// on a copy.
			versionList.X = previousOutput;
		}

		#endregion
	}

	#endregion

	#region DriveSerializerFunctionType function

	internal sealed class DriveSerializerFunctionType
	{
		#region Main
		internal static readonly DriveSerializerFunctionType versionList;
		#endregion
	}

	#endregion

	#region EditorHelperClientScope function

	internal sealed class EditorHelperClientScope
	{
		#region Main
		internal static readonly EditorHelperClientScope versionList;

		internal static System.Exception FreeDatabase(string versionList)
		{
			// Creates the exception without throwing it; the caller throws it, and the stack trace
			// is filled in at that point.
			return new System.Exception(versionList);
		}

		#endregion
	}

	#endregion

	#region EditorInvokerClientScope function

	internal sealed class EditorInvokerClientScope
	{
		#region Main

		internal static readonly EditorInvokerClientScope versionList;

		#endregion
	}

	#endregion

	#region EditorProviderFunctionType function

	internal sealed class EditorProviderFunctionType
	{
		#region Main
		internal static readonly EditorProviderFunctionType versionList;

		internal static object FreeDatabase()
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region EmulatorClientScope function
	internal sealed class EmulatorClientScope
	{
		#region Main
		internal static readonly EmulatorClientScope versionList;
		#endregion
	}

	#endregion

	#region EmulatorListClientScope interface
    public interface EmulatorListClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        /// <summary>
        /// May be null unless the implementation sets it, like the other string members of this
        /// interface.
        /// </summary>
        string ExitAssembly { get; set; }

        /// <summary>
        /// Enum-typed, so the same rule holds: undefined numeric values can be stored, and 0 is the
        /// value when unset.
        /// </summary>
        GarsaVik.Common.UI.Windows.Models.FileType HideAssembly { get; set; }

        bool SplitWindow { get; set; }

        bool ClearAssembly { get; set; }

        string SelectContext { get; set; }

        bool CheckEmulator { get; set; }

        bool UpdateNode { get; set; }

        /// <summary>
        /// Get-only through this interface. Only the implementation sets it.
        /// </summary>
        string NavigateEditor { get; }

        /// <summary>
        /// Typed as object, so consumers cast it to the type they expect.
        /// </summary>
        object SplitReference { get; set; }

        string UpdateClient { get; set; }

		#endregion
	}

	#endregion

	#region EmulatorLoaderFunctionType function
	internal sealed class EmulatorLoaderFunctionType
	{
		#region Main
		protected internal static readonly EmulatorLoaderFunctionType versionList;
		#endregion
	}

	#endregion

	#region EmulatorManagerClientScope function

	internal sealed class EmulatorManagerClientScope
	{
		#region Main
		protected internal static readonly EmulatorManagerClientScope versionList;
		#endregion
	}

	#endregion

	#region EmulatorSetClientScope function
	internal sealed class EmulatorSetClientScope
	{
		#region Main
		internal static readonly EmulatorSetClientScope versionList;
		#endregion
	}

	#endregion

	#region EmulatorStreamFunctionType function

	internal sealed class EmulatorStreamFunctionType
	{
		#region Main

		internal static readonly EmulatorStreamFunctionType versionList;

		internal static System.Reflection.Assembly FreeDatabase()
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region EmulatorTokenClientScope function
	internal sealed class EmulatorTokenClientScope
	{
		#region Main
		internal static readonly EmulatorTokenClientScope versionList;

		internal static string FreeDatabase(string versionList)
		{
			// Escapes regex metacharacters so the text matches literally: a.b* becomes a\.b\*.
			// Spaces and # are escaped as well. The result can serve as the pattern of the Regex
			// used by AssemblyAttributeClientScope.
			return System.Text.RegularExpressions.Regex.Escape(versionList);
		}

		#endregion
	}

	#endregion

	#region FileAttributeClientScope function

	internal sealed class FileAttributeClientScope
	{
		#region Main
		internal static readonly FileAttributeClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.SizeToContent previousOutput)
		{
			// Manual keeps the set Width and Height, while WidthAndHeight sizes the window to its
			// content.
			versionList.SizeToContent = previousOutput;
		}

		#endregion
	}

	#endregion

	#region FileContextClientScope function

	internal sealed class FileContextClientScope
	{
		#region Main
		internal static readonly FileContextClientScope versionList;

		internal static bool FreeDatabase(ref bool? versionList)
		{
			// Null and false both give false, as in ControlResolverFunctionType.
			return versionList.GetValueOrDefault();
		}

		#endregion
	}

	#endregion

	#region FileHelperFunctionType function
	internal sealed class FileHelperFunctionType
	{
		#region Main
		protected internal static readonly FileHelperFunctionType versionList;

		internal static int FreeDatabase(System.IO.Stream versionList, byte[] previousOutput, int logDisposed, int @lock)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region FileLayoutClientScope function

	internal sealed class FileLayoutClientScope
	{
		#region Main
		internal static readonly FileLayoutClientScope versionList;

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, object previousOutput)
		{
			// Same DataContext assignment as ActivatorEventArgsFunctionType.
			versionList.DataContext = previousOutput;
		}

		#endregion
	}

	#endregion

	#region FileOptionsFunctionType function

	internal sealed class FileOptionsFunctionType
	{
		#region Main
		internal static readonly FileOptionsFunctionType versionList;

		internal static System.Windows.Controls.ToolTip FreeDatabase()
		{
			// A new tooltip starts closed; NodeAttributeFunctionType opens it and
			// PackageSettingsFunctionType decides whether it stays open.
			return new System.Windows.Controls.ToolTip();
		}

		#endregion
	}

	#endregion

	#region FileResolverFunctionType function

	internal sealed class FileResolverFunctionType
	{
		#region Main
		internal static readonly FileResolverFunctionType versionList;
		#endregion
	}

	#endregion

	#region FileScopeFunctionType function

	internal sealed class FileScopeFunctionType
	{
		#region Main
		internal static readonly FileScopeFunctionType versionList;
		#endregion
	}

	#endregion

	#region FileSettingsFunctionType function

	internal sealed class FileSettingsFunctionType
	{
		#region Main

		protected internal static readonly FileSettingsFunctionType versionList;

		internal static long FreeDatabase(System.IO.Stream versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region FileSiteFunctionType function

	internal sealed class FileSiteFunctionType
	{
		#region Main

		protected internal static readonly FileSiteFunctionType versionList;

		internal static void FreeDatabase(System.Windows.Controls.Primitives.ButtonBase versionList, System.Windows.RoutedEventHandler previousOutput)
		{
			// Click fires for mouse, keyboard and automation activation of the button alike.
			versionList.Click += previousOutput;
		}

		#endregion
	}

	#endregion

	#region FileTreeClientScope function
	internal sealed class FileTreeClientScope
	{
		#region Main
		internal static readonly FileTreeClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.ResizeMode previousOutput)
		{
			// NoResize removes resizing along with the minimize and maximize buttons; CanMinimize
			// keeps minimize only.
			versionList.ResizeMode = previousOutput;
		}

		#endregion
	}

	#endregion

	#region FormContextClientScope function

	internal sealed class FormContextClientScope
	{
		#region Main

		protected internal static readonly FormContextClientScope versionList;

		#endregion
	}

	#endregion

	#region FormFactoryFunctionType function
	internal sealed class FormFactoryFunctionType
	{
		#region Main
		internal static readonly FormFactoryFunctionType versionList;
		#endregion
	}

	#endregion

	#region FormInvokerClientScope function

	internal sealed class FormInvokerClientScope
	{
		#region Main
		internal static readonly FormInvokerClientScope versionList;

		internal static System.Windows.Data.Binding FreeDatabase()
		{
			// A Binding with no Path binds to the source object itself, which is the DataContext
			// unless FormQueueClientScope gives it a path or ViewEditorClientScope a Source.
			// ControlSettingsClientScope sets its mode.
			return new System.Windows.Data.Binding();
		}

		#endregion
	}

	#endregion

	#region FormLayoutClientScope function

	internal sealed class FormLayoutClientScope
	{
		#region Main
		internal static readonly FormLayoutClientScope versionList;

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, System.Windows.SizeChangedEventHandler previousOutput)
		{
			// SizeChanged fires after layout when ActualWidth or ActualHeight changes;
			// SelectionDictionaryClientScope removes the handler.
			versionList.SizeChanged += previousOutput;
		}

		#endregion
	}

	#endregion

	#region FormQueueClientScope function

	internal sealed class FormQueueClientScope
	{
		#region Main

		protected internal static readonly FormQueueClientScope versionList;

		internal static void FreeDatabase(System.Windows.Data.Binding versionList, System.Windows.PropertyPath previousOutput)
		{
			versionList.Path = previousOutput;
		}

		#endregion
	}

	#endregion

	#region FormTypeClientScope function

	internal sealed class FormTypeClientScope
	{
		#region Main

		protected internal static readonly FormTypeClientScope versionList;

		internal static System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.DataGridColumn> FreeDatabase(System.Windows.Controls.DataGrid versionList)
		{
			// The grid's live column collection; adding to it or removing from it changes the
			// grid's columns.
			return versionList.Columns;
		}

		#endregion
	}

	#endregion

	#region FunctionDesignerClientScope function
	internal sealed class FunctionDesignerClientScope
	{
		#region Main

		internal static readonly FunctionDesignerClientScope versionList;
		/// <summary>
		/// Readonly and never assigned in this class, so it reads as null. Protected internal on a
		/// sealed class gives no more reach than internal.
		/// </summary>
		protected internal static readonly FunctionDesignerClientScope previousOutput;

		internal static System.Windows.WindowCollection ClearSymbol(System.Windows.Window versionList)
		{
			// Windows whose Owner is this window. SortProcess below makes the same read.
			return versionList.OwnedWindows;
		}

		internal static System.Windows.WindowCollection SortProcess(System.Windows.Window versionList)
		{
			return versionList.OwnedWindows;
		}

		#endregion
	}

	#endregion

	#region FunctionEventArgsFunctionType function
	internal sealed class FunctionEventArgsFunctionType
	{
		#region Main
		internal static readonly FunctionEventArgsFunctionType versionList;
		#endregion
	}

	#endregion

	#region FunctionInfoClientScope function

	internal sealed class FunctionInfoClientScope
	{
		#region Main
		internal static readonly FunctionInfoClientScope versionList;

		internal static System.ComponentModel.DataErrorsChangedEventArgs FreeDatabase(string versionList)
		{
			// A null or empty name means errors for the whole object rather than for one property.
			// PartitionContextClientScope raises a handler with these arguments.
			return new System.ComponentModel.DataErrorsChangedEventArgs(versionList);
		}

		#endregion
	}

	#endregion

	#region FunctionLayoutFunctionType function
	internal sealed class FunctionLayoutFunctionType
	{
		#region Main

		protected internal static readonly FunctionLayoutFunctionType versionList;

		internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region FunctionListClientScope function
	internal sealed class FunctionListClientScope
	{
		#region Main
		protected internal static readonly FunctionListClientScope versionList;
		#endregion
	}

	#endregion

	#region FunctionResolverFunctionType function
	internal sealed class FunctionResolverFunctionType
	{
		#region Main
		protected internal static readonly FunctionResolverFunctionType versionList;

		internal static System.IO.Stream FreeDatabase(System.Reflection.Assembly versionList, string previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region FunctionSettingsFunctionType function

	internal sealed class FunctionSettingsFunctionType
	{
		#region Main
		internal static readonly FunctionSettingsFunctionType versionList;
		#endregion
	}

	#endregion

	#region FunctionStreamClientScope function

	internal sealed class FunctionStreamClientScope
	{
		#region Main

		protected internal static readonly FunctionStreamClientScope versionList;
		#endregion
	}

	#endregion

	#region FunctionTreeClientScope function

	internal sealed class FunctionTreeClientScope
	{
		#region Main

		protected internal static readonly FunctionTreeClientScope versionList;

		internal static void FreeDatabase(System.Windows.Controls.ScrollViewer versionList, double previousOutput)
		{
			// Applied at the next layout pass, so HorizontalOffset can still show the old value
			// right after this call. Offsets past the scrollable extent are clamped.
			versionList.ScrollToHorizontalOffset(previousOutput);
		}

		#endregion
	}

	#endregion

	#region FunctionTypeFunctionType function
	internal sealed class FunctionTypeFunctionType
	{
		#region Main
		internal static readonly FunctionTypeFunctionType versionList;
		#endregion
	}

	#endregion

	#region GroupCollectionClientScope function
	internal sealed class GroupCollectionClientScope
	{
		#region Main
		internal static readonly GroupCollectionClientScope versionList;

		internal static double FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			// PositiveInfinity unless set, which means no limit. ProjectContextClientScope reads
			// MaxHeight.
			return versionList.MaxWidth;
		}

		#endregion
	}

	#endregion

	#region GroupDesignerClientScope interface
    /// <summary>
    /// The int properties carry no range in the contract; the type accepts any int, negatives and
    /// zero included. Range checks belong to whoever produces or consumes these values.
    /// </summary>
    public interface GroupDesignerClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        int UnregisterActivator { get; set; }

        int QuoteStub { get; set; }

        int ListComponent { get; set; }

        int DeployClient { get; set; }

        int UpdateDirectory { get; set; }

        int RemoveServer { get; set; }

        int PrintFunction { get; set; }

        int ProcessPage { get; set; }

        bool EditClient { get; set; }

        bool SplitAspect { get; set; }

        bool CloseContext { get; set; }

        bool QuotePackage { get; set; }

        bool ReplaceTextFile { get; set; }

        bool PublishBookmark { get; set; }

        bool ListToolbox { get; set; }

        bool PublishXmlFile { get; set; }

		#endregion
	}

	#endregion

	#region GroupLayoutFunctionType function
	internal sealed class GroupLayoutFunctionType
	{
		#region Main
		internal static readonly GroupLayoutFunctionType versionList;

		internal static System.IO.Compression.DeflateStream FreeDatabase(System.IO.Stream versionList, System.IO.Compression.CompressionMode previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region GroupSettingsClientScope function

	internal sealed class GroupSettingsClientScope
	{
		#region Main
		internal static readonly GroupSettingsClientScope versionList;
		#endregion
	}

	#endregion

	#region GroupTreeClientScope function

	internal sealed class GroupTreeClientScope
	{
		#region Main
		internal static readonly GroupTreeClientScope versionList;

		internal static bool FreeDatabase(ref System.Windows.GridLength versionList)
		{
			// True for proportional lengths such as 2*, where the Value from
			// ConnectionInfoClientScope is a share of leftover space.
			return versionList.IsStar;
		}

		#endregion
	}

	#endregion

	#region IconClientScope function

	internal sealed class IconClientScope
	{
		#region Main

		protected internal static readonly IconClientScope versionList;

		internal static void FreeDatabase(System.Windows.Freezable versionList)
		{
			// After freezing, the object can no longer change and can be used from other threads;
			// any change throws InvalidOperationException, and so does freezing one whose
			// CanFreeze is false.
			versionList.Freeze();
		}

		#endregion
	}

	#endregion

	#region IconEventArgsClientScope interface

    /// <summary>
    /// Three flags. All default to false in an implementation that does not initialise them.
    /// </summary>
    public interface IconEventArgsClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        bool DetachMemory { get; set; }

        bool DisconnectBuilder { get; set; }

        bool UnregisterAspect { get; set; }

		#endregion
	}

	#endregion

	#region IconLayoutClientScope function
	internal sealed class IconLayoutClientScope
	{
		#region Main
		protected internal static readonly IconLayoutClientScope versionList;

		internal static object FreeDatabase(System.Windows.FrameworkTemplate versionList, string previousOutput, System.Windows.FrameworkElement logDisposed)
		{
			// Looks up a named part inside this template as applied to the given element; it
			// returns null when no part has that name or the template has not been applied yet.
			// TemplateEditorClientScope returns a control's template.
			return versionList.FindName(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region IconOptionsFunctionType function
	internal sealed class IconOptionsFunctionType
	{
		#region Main
		internal static readonly IconOptionsFunctionType versionList;

		internal static System.Reflection.Assembly FreeDatabase(byte[] versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ImageEventArgsFunctionType function
	internal sealed class ImageEventArgsFunctionType
	{
		#region Main
		internal static readonly ImageEventArgsFunctionType versionList;

		internal static System.Collections.Generic.IList<ReportsCollector.ReportInfo.ReportDataResult> FreeDatabase()
		{
			// A new empty result list; ImageSerializerFunctionType sends such a list and
			// ReportsCollectorFacade sorts one.
			return new System.Collections.Generic.List<ReportsCollector.ReportInfo.ReportDataResult>();
		}

		#endregion
	}

	#endregion

	#region ImageFactoryClientScope function

	internal sealed class ImageFactoryClientScope
	{
		#region Main

		protected internal static readonly ImageFactoryClientScope versionList;

		internal static System.Linq.Expressions.Expression FreeDatabase(System.Linq.Expressions.LambdaExpression versionList)
		{
			// For x => x.Price the body is a MemberExpression that ViewStreamClientScope can read.
			// When a value-type property is returned as object, the body is a Convert node
			// instead, and a cast to MemberExpression fails.
			return versionList.Body;
		}

		#endregion
	}

	#endregion

	#region ImageManagerClientScope function
	internal sealed class ImageManagerClientScope
	{
		#region Main
		internal static readonly ImageManagerClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList)
		{
			// Requires the left mouse button to be down, otherwise InvalidOperationException, and
			// returns once the button is released. A MouseLeftButtonDown handler added through
			// BuilderScopeClientScope is a place where that holds.
			versionList.DragMove();
		}

		#endregion
	}

	#endregion

	#region ImageQueueFunctionType function

	internal sealed class ImageQueueFunctionType
	{
		#region Main

		protected internal static readonly ImageQueueFunctionType versionList;
		#endregion
	}

	#endregion

	#region ImageResolverFunctionType function

	internal sealed class ImageResolverFunctionType
	{
		#region Main
		internal static readonly ImageResolverFunctionType versionList;

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, System.Windows.RoutedEventHandler previousOutput)
		{
			// Loaded can fire more than once, for example when an element leaves the tree and is
			// added back, so handlers should tolerate repeats.
			versionList.Loaded += previousOutput;
		}

		#endregion
	}

	#endregion

	#region ImageScopeFunctionType function
	internal sealed class ImageScopeFunctionType
	{
		#region Main

		protected internal static readonly ImageScopeFunctionType versionList;

		#endregion
	}

	#endregion

	#region ImageSerializerFunctionType function
	internal sealed class ImageSerializerFunctionType
	{
		#region Main

		protected internal static readonly ImageSerializerFunctionType versionList;

		internal static System.Threading.Tasks.Task<bool> FreeDatabase(ReportsCollector.ReportInfo.IReportSender versionList, System.Collections.Generic.IList<ReportsCollector.ReportInfo.ReportDataResult> previousOutput, ReportsCollector.ReportInfo.ReportDto logDisposed, bool @lock)
		{
			// Returns the sender's task without awaiting it; the bool and any exception become
			// visible only when the caller awaits the task.
			return versionList.Send(previousOutput, logDisposed, @lock);
		}

		#endregion
	}

	#endregion

	#region ImageStreamFunctionType function

	internal sealed class ImageStreamFunctionType
	{
		#region Main

		protected internal static readonly ImageStreamFunctionType versionList;

		internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
		{
			// abcdef.Remove(1, 2) gives adef. A start index plus count beyond Length throws
			// ArgumentOutOfRangeException.
			return versionList.Remove(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region LineProviderClientScope function

	internal sealed class LineProviderClientScope
	{
		#region Main
		internal static readonly LineProviderClientScope versionList;

		internal static string FreeDatabase(string versionList)
		{
			// Relative paths resolve against the process's current directory, so the same input
			// can give a different result after that directory changes. The path does not have to
			// exist.
			return System.IO.Path.GetFullPath(versionList);
		}

		#endregion
	}

	#endregion

	#region LineResolverFunctionType function

	internal sealed class LineResolverFunctionType
	{
		#region Main
		internal static readonly LineResolverFunctionType versionList;
		#endregion
	}

	#endregion

	#region LineStreamClientScope function

	internal sealed class LineStreamClientScope
	{
		#region Main
		internal static readonly LineStreamClientScope versionList;

		internal static int FreeDatabase(ref System.Windows.Media.PixelFormat versionList)
		{
			// 32 for Bgra32 and 24 for Bgr24; this is the bits-per-pixel term of the stride
			// formula noted on ClientQueueClientScope.
			return versionList.BitsPerPixel;
		}

		#endregion
	}

	#endregion

	#region MemoryDictionaryClientScope function

	internal sealed class MemoryDictionaryClientScope
	{
		#region Main

		protected internal static readonly MemoryDictionaryClientScope versionList;

		#endregion
	}

	#endregion

	#region MemoryEditorFunctionType function
	internal sealed class MemoryEditorFunctionType
	{
		#region Main

		protected internal static readonly MemoryEditorFunctionType versionList;

		internal static string FreeDatabase(System.ResolveEventArgs versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region MemoryListClientScope function
	internal sealed class MemoryListClientScope
	{
		#region Main
		protected internal static readonly MemoryListClientScope versionList;
		#endregion
	}

	#endregion

	#region MemoryLoaderClientScope function

	internal sealed class MemoryLoaderClientScope
	{
		#region Main
		internal static readonly MemoryLoaderClientScope versionList;

		internal static System.Windows.DependencyProperty FreeDatabase(string versionList, System.Type previousOutput, System.Type logDisposed)
		{
			// Register with name, property type and owner type and no metadata gives the property
			// type's default value. Registering the same name twice for one owner throws
			// ArgumentException, so the result is normally kept once in a static readonly field.
			return System.Windows.DependencyProperty.Register(versionList, previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region MemoryServiceFunctionType function

	internal sealed class MemoryServiceFunctionType
	{
		#region Main
		protected internal static readonly MemoryServiceFunctionType versionList;
		#endregion
	}

	#endregion

	#region MenuClientScope function
	internal sealed class MenuClientScope
	{
		#region Main
		protected internal static readonly MenuClientScope versionList;

		internal static int FreeDatabase(System.Windows.Media.Imaging.BitmapSource versionList)
		{
			// Height in pixels, independent of the bitmap's DPI; WindowProviderClientScope gives
			// the width.
			return versionList.PixelHeight;
		}

		#endregion
	}

	#endregion

	#region MenuItemDesignerClientScope interface
    public interface MenuItemDesignerClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		#region Main

        /// <summary>
        /// The string members here default to null unless the implementation sets them.
        /// </summary>
        string CheckDisk { get; set; }

        /// <summary>
        /// Any integer can be cast to this enum and stored, including numbers with no declared
        /// member. A switch on it should have a default branch.
        /// </summary>
        GarsaVik.Model.Client.Login.Enums.MessageType CheckFile { get; set; }

        string CheckQueue { get; set; }

        string EditActivity { get; set; }

        bool ReplaceView { get; set; }

		#endregion
	}

	#endregion

	#region MenuItemInvokerFunctionType function
	internal sealed class MenuItemInvokerFunctionType
	{
		#region Main
		protected internal static readonly MenuItemInvokerFunctionType versionList;

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.Os = previousOutput;
		}

		#endregion
	}

	#endregion

	#region MenuItemResolverClientScope function
	internal sealed class MenuItemResolverClientScope
	{
		#region Main
		internal static readonly MenuItemResolverClientScope versionList;

		internal static string FreeDatabase(string versionList, string previousOutput, string logDisposed)
		{
			// Null arguments count as empty: concatenating a, null and c gives ac.
			return string.Concat(versionList, previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region MenuItemScopeFunctionType function
	internal sealed class MenuItemScopeFunctionType
	{
		#region Main
		internal static readonly MenuItemScopeFunctionType versionList;
		#endregion
	}

	#endregion

	#region MenuItemSetClientScope function
	internal sealed class MenuItemSetClientScope
	{
		#region Main
		internal static readonly MenuItemSetClientScope versionList;

		internal static System.Windows.Media.Color FreeDatabase(byte versionList, byte previousOutput, byte logDisposed, byte @lock)
		{
			// Alpha comes first: FromArgb(128, 255, 0, 0) is red at about half opacity, since 128
			// / 255 ≈ 0.5.
			return System.Windows.Media.Color.FromArgb(versionList, previousOutput, logDisposed, @lock);
		}

		#endregion
	}

	#endregion

	#region MenuItemStackFunctionType function

	internal sealed class MenuItemStackFunctionType
	{
		#region Main

		protected internal static readonly MenuItemStackFunctionType versionList;

		internal static bool FreeDatabase(System.Windows.Controls.Button versionList)
		{
			// Reads the flag that ComponentEditorFunctionType sets.
			return versionList.IsCancel;
		}

		#endregion
	}

	#endregion

	#region MenuItemTableFunctionType function
	internal sealed class MenuItemTableFunctionType
	{
		#region Main

		protected internal static readonly MenuItemTableFunctionType versionList;
		#endregion
	}

	#endregion

	#region MenuLayoutFunctionType function

	internal sealed class MenuLayoutFunctionType
	{
		#region Main
		internal static readonly MenuLayoutFunctionType versionList;

		internal static double FreeDatabase(double versionList)
		{
			// Abs(-2.5) is 2.5, NaN stays NaN, and -0.0 becomes 0.0. Unlike the integer overloads,
			// the double one cannot overflow.
			return System.Math.Abs(versionList);
		}

		#endregion
	}

	#endregion

	#region MenuManagerClientScope function
	internal sealed class MenuManagerClientScope
	{
		#region Main
		protected internal static readonly MenuManagerClientScope versionList;

		internal static bool FreeDatabase(System.Windows.Input.ICommand versionList, object previousOutput)
		{
			// Asks the command whether it can run with this parameter; for a RoutedCommand the
			// answer depends on which element currently has keyboard focus.
			return versionList.CanExecute(previousOutput);
		}

		#endregion
	}

	#endregion

	#region MenuScopeFunctionType function

	internal sealed class MenuScopeFunctionType
	{
		#region Main

		protected internal static readonly MenuScopeFunctionType versionList;

		internal static void FreeDatabase(System.IO.MemoryStream versionList, int previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region MenuSetFunctionType function
	internal sealed class MenuSetFunctionType
	{
		#region Main

		protected internal static readonly MenuSetFunctionType versionList;
		#endregion
	}

	#endregion

	#region MethodFunctionType function

	internal sealed class MethodFunctionType
	{
		#region Main

		protected internal static readonly MethodFunctionType versionList;

		internal static long FreeDatabase(System.IO.Stream versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region MethodLayoutClientScope function
	internal sealed class MethodLayoutClientScope
	{
		#region Main
		internal static readonly MethodLayoutClientScope versionList;

		internal static double FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			// Rendered height, 0 before the first layout pass, as with
			// BookmarkDesignerClientScope's width.
			return versionList.ActualHeight;
		}

		#endregion
	}

	#endregion

	#region MethodResolverClientScope function

	internal sealed class MethodResolverClientScope
	{
		#region Main
		internal static readonly MethodResolverClientScope versionList;

		internal static double FreeDatabase(ref System.Windows.Point versionList)
		{
			// Reads X through ref without changing the point; TemplateInvokerClientScope reads Y.
			return versionList.X;
		}

		#endregion
	}

	#endregion

	#region MethodTableFunctionType function

	internal sealed class MethodTableFunctionType
	{
		#region Main
		internal static readonly MethodTableFunctionType versionList;

		internal static System.DateTime FreeDatabase()
		{
			// Midnight at the start of the local day, with Kind Local.
			// XmlFileEventArgsFunctionType returns the same, and TemplateConverterFunctionType
			// also includes the time of day.
			return System.DateTime.Today;
		}

		#endregion
	}

	#endregion

	#region MethodTreeClientScope function
	internal sealed class MethodTreeClientScope
	{
		#region Main

		protected internal static readonly MethodTreeClientScope versionList;

		internal static void FreeDatabase(System.Windows.Media.Imaging.BitmapSource versionList, System.Array previousOutput, int logDisposed, int @lock)
		{
			// Arguments are pixels, stride, offset. The whole bitmap is copied row by row starting
			// at offset, so the array needs stride × PixelHeight elements after the offset.
			versionList.CopyPixels(previousOutput, logDisposed, @lock);
		}

		#endregion
	}

	#endregion

	#region NetworkDictionaryFunctionType function
	internal sealed class NetworkDictionaryFunctionType
	{
		#region Main
		internal static readonly NetworkDictionaryFunctionType versionList;

		internal static void FreeDatabase(object versionList, System.Uri previousOutput)
		{
			// Loads the XAML at a relative pack URI into an existing object, as a generated
			// InitializeComponent does. An absolute URI throws ArgumentException.
			System.Windows.Application.LoadComponent(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region NetworkInvokerClientScope function
	internal sealed class NetworkInvokerClientScope
	{
		#region Main
		internal static readonly NetworkInvokerClientScope versionList;

		internal static string FreeDatabase(string versionList, object previousOutput)
		{
			// Uses the current culture: {0:N2} with 1234.5 gives 1,234.50 under en-US. A
			// placeholder such as {1} with only one argument throws FormatException.
			return string.Format(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region NetworkListFunctionType function

	internal sealed class NetworkListFunctionType
	{
		#region Main

		internal static readonly NetworkListFunctionType versionList;

		internal static bool FreeDatabase(System.DateTime versionList, System.DateTime previousOutput)
		{
			// Inclusive form of ComponentServiceFunctionType, so equal ticks give true.
			return versionList <= previousOutput;
		}

		#endregion
	}

	#endregion

	#region NetworkLoaderClientScope function

	internal sealed class NetworkLoaderClientScope
	{
		#region Main
		protected internal static readonly NetworkLoaderClientScope versionList;

		internal static bool FreeDatabase(System.Windows.UIElement versionList)
		{
			// True only when the element is in a visual tree shown on screen and it and each
			// ancestor are visible; Hidden or Collapsed anywhere above makes it false.
			return versionList.IsVisible;
		}

		#endregion
	}

	#endregion

	#region NetworkScopeFunctionType function

	internal sealed class NetworkScopeFunctionType
	{
		#region Main

		internal static readonly NetworkScopeFunctionType versionList;

		internal static System.Windows.Application FreeDatabase()
		{
			return System.Windows.Application.Current;
		}

		#endregion
	}

	#endregion

	#region NetworkSiteFunctionType function

	internal sealed class NetworkSiteFunctionType
	{
		#region Main

		internal static readonly NetworkSiteFunctionType versionList;

		#endregion
	}

	#endregion

	#region NodeAttributeFunctionType function

	internal sealed class NodeAttributeFunctionType
	{
		#region Main

		protected internal static readonly NodeAttributeFunctionType versionList;

		internal static void FreeDatabase(System.Windows.Controls.ToolTip versionList, bool previousOutput)
		{
			// Opens or closes the tooltip directly, without waiting for the mouse to hover.
			versionList.IsOpen = previousOutput;
		}

		#endregion
	}

	#endregion

	#region NodeDesignerFunctionType function

	internal sealed class NodeDesignerFunctionType
	{
		#region Main

		protected internal static readonly NodeDesignerFunctionType versionList;

		#endregion
	}

	#endregion

	#region NodeDictionaryFunctionType function
	internal sealed class NodeDictionaryFunctionType
	{
		#region Main
		protected internal static readonly NodeDictionaryFunctionType versionList;
		#endregion
	}

	#endregion

	#region NodeScopeClientScope function
	internal sealed class NodeScopeClientScope
	{
		#region Main
		internal static readonly NodeScopeClientScope versionList;

		internal static System.DateTime FreeDatabase(ref System.DateTime? versionList)
		{
			// Null becomes DateTime.MinValue, which is indistinguishable from a real MinValue
			// afterwards.
			return versionList.GetValueOrDefault();
		}

		#endregion
	}

	#endregion

	#region OptionsInvokerClientScope function

	internal sealed class OptionsInvokerClientScope
	{
		#region Main

		protected internal static readonly OptionsInvokerClientScope versionList;

		#endregion
	}

	#endregion

	#region OptionsLayoutFunctionType function
	internal sealed class OptionsLayoutFunctionType
	{
		#region Main
		internal static readonly OptionsLayoutFunctionType versionList;
		#endregion
	}

	#endregion

	#region OptionsProviderFunctionType function
	internal sealed class OptionsProviderFunctionType
	{
		#region Main
		protected internal static readonly OptionsProviderFunctionType versionList;
		#endregion
	}

	#endregion

	#region OptionsSettingsFunctionType function
	internal sealed class OptionsSettingsFunctionType
	{
		#region Main
		internal static readonly OptionsSettingsFunctionType versionList;

		internal static System.Guid FreeDatabase()
		{
			// A new random Guid on each call; RegistryEditorFunctionType stores a Guid as a
			// report's Id.
			return System.Guid.NewGuid();
		}

		#endregion
	}

	#endregion

	#region OptionsStreamFunctionType function
	internal sealed class OptionsStreamFunctionType
	{
		#region Main
		internal static readonly OptionsStreamFunctionType versionList;

		internal static object FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			// Returns the effective DataContext, which may be inherited from an ancestor rather
			// than set on this element.
			return versionList.DataContext;
		}

		#endregion
	}

	#endregion

	#region OptionsTreeClientScope function

	internal sealed class OptionsTreeClientScope
	{
		#region Main
		internal static readonly OptionsTreeClientScope versionList;

		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.WindowStyle previousOutput)
		{
			// None removes the title bar and border, so dragging and the caption buttons have to
			// come from content or chrome.
			versionList.WindowStyle = previousOutput;
		}

		#endregion
	}

	#endregion

	#region OutlineAttributeFunctionType function

	internal sealed class OutlineAttributeFunctionType
	{
		#region Main

		protected internal static readonly OutlineAttributeFunctionType versionList;

		#endregion
	}

	#endregion

	#region OutlineConverterClientScope function

	internal sealed class OutlineConverterClientScope
	{
		#region Main
		internal static readonly OutlineConverterClientScope versionList;

		internal static bool? FreeDatabase(System.Windows.Window versionList)
		{
			// Null until something sets it. Setting DialogResult on a window shown with ShowDialog
			// closes it, while on a window shown with Show it throws InvalidOperationException.
			return versionList.DialogResult;
		}

		#endregion
	}

	#endregion

	#region OutlineLayoutFunctionType function

	internal sealed class OutlineLayoutFunctionType
	{
		#region Main

		protected internal static readonly OutlineLayoutFunctionType versionList;

		internal static bool FreeDatabase(string versionList, string previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region OutlineProviderClientScope interface
    /// <summary>
    /// Not derived from ActivityResolverClientScope, so it carries no Owner, close event, or
    /// initialisation members.
    /// </summary>
    public interface OutlineProviderClientScope
	{
		#region Main

        /// <summary>
        /// Tuple is immutable: Item1, Item2 and Item3 are read-only, so changing any part means
        /// assigning a whole new tuple. Equals compares the items, while == compares references.
        /// For example, Tuple.Create(1, "a", (object)null).Equals(Tuple.Create(1, "a",
        /// (object)null)) is true, but the same pair compared with == is false.
        /// </summary>
        System.Tuple<int, string, object> IncreaseQueue { get; set; }

        /// <summary>
        /// May be null unless the implementation sets it.
        /// </summary>
        string ListReference { get; set; }

        /// <summary>
        /// May be null unless the implementation sets it.
        /// </summary>
        string DisconnectFunction { get; set; }

        /// <summary>
        /// A class that implements this and ActivityResolverClientScope ends up with two OpenQueue
        /// overloads, told apart only by their parameters. The parameter names are unrelated to the
        /// static fields of the same names in this file. Callers that pass named arguments compile
        /// against these names, so renaming them breaks those callers.
        /// </summary>
        bool? OpenQueue(string versionList, string previousOutput);

		#endregion
	}

	#endregion

	#region OutlineQueueFunctionType function
	internal sealed class OutlineQueueFunctionType
	{
		#region Main

		protected internal static readonly OutlineQueueFunctionType versionList;

		internal static void FreeDatabase(System.IO.Stream versionList, long previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region OutlineServiceFunctionType function
	internal sealed class OutlineServiceFunctionType
	{
		#region Main
		internal static readonly OutlineServiceFunctionType versionList;

		internal static System.AppDomain FreeDatabase()
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region StoreOptionsFunctionType function

	internal sealed class StoreOptionsFunctionType
	{
		#region Main

		internal static string[] FreeDatabase(System.Reflection.Assembly versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region StoreSerializerFunctionType function

	internal sealed class StoreSerializerFunctionType
	{
		#region Main

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.ClientVersion = previousOutput;
		}

		#endregion
	}

	#endregion

	#region StoreTokenFunctionType function

	internal sealed class StoreTokenFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.TextBox versionList, int previousOutput)
		{
			// Places the caret before the character at this index, so 0 is the start of the text.
			versionList.CaretIndex = previousOutput;
		}

		#endregion
	}

	#endregion

	#region StreamAttributeClientScope function

	internal sealed class StreamAttributeClientScope
	{
		#region Main

		internal static NLog.Logger FreeDatabase()
		{
			// NLog takes the logger's name from the call stack at this point, where the caller of
			// GetCurrentClassLogger is this wrapper method, not the code that called it.
			// AssemblyDesignerClientScope writes errors through such a logger.
			return NLog.LogManager.GetCurrentClassLogger();
		}

		#endregion
	}

	#endregion

	#region StreamContextClientScope function

	internal sealed class StreamContextClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.MouseButtonEventHandler previousOutput)
		{
			// Removes a handler added through BuilderScopeClientScope; removing one that was never
			// added does nothing.
			versionList.MouseLeftButtonDown -= previousOutput;
		}

		#endregion
	}

	#endregion

	#region StreamFunctionType function

	internal sealed class StreamFunctionType
	{
		#region Main

		internal static System.Security.Cryptography.DESCryptoServiceProvider FreeDatabase()
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region StreamInvokerFunctionType function

	internal sealed class StreamInvokerFunctionType
	{
		#region Main

		internal static void FreeDatabase(object versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region StreamQueueClientScope function

	internal sealed class StreamQueueClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
		{
			// NaN restores automatic height; the unit rules noted on
			// ActivityResolverClientScope.Width apply here too.
			versionList.Height = previousOutput;
		}

		#endregion
	}

	#endregion

	#region StreamResolverClientScope function

	internal sealed class StreamResolverClientScope
	{
		#region Main

		internal static System.NotImplementedException FreeDatabase()
		{
			// Creates the exception without throwing it; the caller decides where it is thrown.
			return new System.NotImplementedException();
		}

		#endregion
	}

	#endregion

	#region StreamTokenClientScope function

	internal sealed class StreamTokenClientScope
	{
		#region Main

		internal static void FreeDatabase(System.ComponentModel.PropertyChangedEventHandler versionList, object previousOutput, System.ComponentModel.PropertyChangedEventArgs logDisposed)
		{
			// Invokes the handler with the sender and arguments; a null handler, meaning no
			// subscribers, throws NullReferenceException. DeviceSettingsClientScope builds the
			// arguments.
			versionList(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region StubAttributeClientScope function

	internal sealed class StubAttributeClientScope
	{
		#region Main

		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			// Top is Y: for new Rect(10, 20, 30, 40) it is 20.
			return versionList.Top;
		}

		#endregion
	}

	#endregion

	#region StubLoaderClientScope function

	internal sealed class StubLoaderClientScope
	{
		#region Main

		internal static string FreeDatabase(string versionList, object previousOutput, object logDisposed)
		{
			// Two-argument form of NetworkInvokerClientScope, where {0} and {1} take the two
			// values in order.
			return string.Format(versionList, previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region StubOptionsClientScope function

	internal sealed class StubOptionsClientScope
	{
		#region Main

		internal static char[] FreeDatabase()
		{
			// On Windows this includes \ / : * ? " < > | and the control characters 0 to 31, so a
			// name can be checked with IndexOfAny against the result.
			return System.IO.Path.GetInvalidFileNameChars();
		}

		#endregion
	}

	#endregion

	#region StubStreamClientScope function

	internal sealed class StubStreamClientScope
	{
		#region Main

		/// <summary>
		/// The base call Attribute.GetHashCode() of an attribute's own override, made without virtual
		/// dispatch so that it does not come back to the override.
		/// </summary>
		private static readonly System.Func<System.Attribute, int> hashCode = CreateHashCode();

		/// <summary>
		/// Calls Attribute's own GetHashCode on the argument even when its class overrides it,
		/// through the delegate built once when this class initialized.
		/// </summary>
		internal static int FreeDatabase(System.Attribute versionList)
		{
			return hashCode(versionList);
		}

		private static System.Func<System.Attribute, int> CreateHashCode()
		{
			// The public parameterless GetHashCode declared on Attribute, which the emitted call
			// targets.
			var method = typeof(System.Attribute).GetMethod("GetHashCode", System.Type.EmptyTypes);
			// The owner type Attribute and skipVisibility true let the dynamic method run as part
			// of that class; it takes one Attribute and returns int.
			var call = new System.Reflection.Emit.DynamicMethod(string.Empty, typeof(int), new[] { typeof(System.Attribute) }, typeof(System.Attribute), true);
			var il = call.GetILGenerator();
			// Loads the attribute argument as the receiver of the call.
			il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
			// call, not callvirt, binds to Attribute.GetHashCode itself and skips overrides;
			// callvirt would dispatch to the override again.
			il.Emit(System.Reflection.Emit.OpCodes.Call, method);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			// Built once for the static field; any exception while building it surfaces as
			// TypeInitializationException at the first use of this class.
			return (System.Func<System.Attribute, int>)call.CreateDelegate(typeof(System.Func<System.Attribute, int>));
		}

		#endregion
	}

	#endregion

	#region SymbolClientScope function

	internal sealed class SymbolClientScope
	{
		#region Main

		internal static void ClearSymbol(System.Windows.Window versionList, System.EventHandler previousOutput)
		{
			// Closed fires once after the window has closed and cannot stop the closing;
			// cancelling happens in Closing, as QueueSerializerClientScope does.
			// PathTableClientScope removes the handler.
			versionList.Closed += previousOutput;
		}

		#endregion
	}

	#endregion

	#region SymbolContextClientScope function

	internal sealed class SymbolContextClientScope
	{
		#region Main

		internal static System.Collections.ObjectModel.Collection<System.Windows.Data.BindingBase> FreeDatabase(System.Windows.Data.MultiBinding versionList)
		{
			// The live child list of a MultiBinding, to which ActivatorCollectionClientScope adds.
			return versionList.Bindings;
		}

		#endregion
	}

	#endregion

	#region SymbolEditorClientScope function

	internal sealed class SymbolEditorClientScope
	{
		#region Main

		internal static System.Windows.PropertyMetadata FreeDatabase(object versionList, System.Windows.PropertyChangedCallback previousOutput)
		{
			// Default value plus change callback. The default's runtime type must match the
			// property type: the int 0 for a double property makes registration throw
			// ArgumentException, while 0.0 works.
			return new System.Windows.PropertyMetadata(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region SymbolEventArgsClientScope function

	internal sealed class SymbolEventArgsClientScope
	{
		#region Main

		internal static System.Windows.DependencyProperty FreeDatabase(string versionList, System.Type previousOutput, System.Type logDisposed, System.Windows.PropertyMetadata @lock)
		{
			// An attached property can be set on any DependencyObject through SetValue, as in
			// DomainSettingsClientScope, and read through GetValue, as in
			// ResourceAttributeClientScope.
			return System.Windows.DependencyProperty.RegisterAttached(versionList, previousOutput, logDisposed, @lock);
		}

		#endregion
	}

	#endregion

	#region SymbolListClientScope function

	internal sealed class SymbolListClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.ScrollViewer versionList, double previousOutput)
		{
			// Applied at the next layout pass, so VerticalOffset can still show the old value
			// right after this call; offsets past the scrollable extent are clamped.
			versionList.ScrollToVerticalOffset(previousOutput);
		}

		#endregion
	}

	#endregion

	#region SymbolProviderClientScope function

	internal sealed class SymbolProviderClientScope
	{
		#region Main

		internal static void FreeDatabase(System.EventHandler versionList)
		{
			// CommandManager keeps only a weak reference to the handler, so a handler with no
			// other reference can be collected and stop being called. PackageSerializerClientScope
			// removes it.
			System.Windows.Input.CommandManager.RequerySuggested += versionList;
		}

		#endregion
	}

	#endregion

	#region SymbolTypeClientScope function

	internal sealed class SymbolTypeClientScope
	{
		#region Main

		/// <summary>
		/// The base call Window.OnClosed(e) that the window's own override makes: a call that is not
		/// virtual, so it reaches Window's handler (which raises Closed) and not the override again.
		/// </summary>
		private static readonly System.Action<System.Windows.Window, System.EventArgs> onClosed = CreateOnClosed();

		internal static void FreeDatabase(System.Windows.Window versionList, System.EventArgs previousOutput)
		{
			// Runs Window's own OnClosed handling, which raises Closed, through the cached
			// delegate and without going through any override of OnClosed.
			onClosed(versionList, previousOutput);
		}

		private static System.Action<System.Windows.Window, System.EventArgs> CreateOnClosed()
		{
			// OnClosed is protected, so the lookup needs the NonPublic flag.
			var method = typeof(System.Windows.Window).GetMethod("OnClosed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			// No return value, and two parameters in the order the IL loads them; skipVisibility
			// true allows the call to the protected member.
			var call = new System.Reflection.Emit.DynamicMethod(string.Empty, null, new[] { typeof(System.Windows.Window), typeof(System.EventArgs) }, typeof(System.Windows.Window), true);
			var il = call.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
			il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
			// call binds to Window.OnClosed itself, so an override that calls this wrapper does
			// not recurse into itself.
			il.Emit(System.Reflection.Emit.OpCodes.Call, method);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			// Built once for the static field; a failure here surfaces as
			// TypeInitializationException at the first use of this class.
			return (System.Action<System.Windows.Window, System.EventArgs>)call.CreateDelegate(typeof(System.Action<System.Windows.Window, System.EventArgs>));
		}

		#endregion
	}

	#endregion

	#region TemplateCollectionFunctionType function

	internal sealed class TemplateCollectionFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.ComboBox versionList, System.EventHandler previousOutput)
		{
			// DropDownClosed fires whenever the list closes, whether or not the selection changed;
			// ProjectListFunctionType subscribes to DropDownOpened.
			versionList.DropDownClosed += previousOutput;
		}

		#endregion
	}

	#endregion

	#region TemplateConverterFunctionType function

	internal sealed class TemplateConverterFunctionType
	{
		#region Main

		internal static System.DateTime FreeDatabase()
		{
			// Local date and time including the time of day, unlike DateTime.Today.
			return System.DateTime.Now;
		}

		#endregion
	}

	#endregion

	#region TemplateDictionaryClientScope function

	internal sealed class TemplateDictionaryClientScope
	{
		#region Main

		internal static bool FreeDatabase(ref bool? versionList)
		{
			// True for false as well as true; only null gives false.
			return versionList.HasValue;
		}

		#endregion
	}

	#endregion

	#region TemplateEditorClientScope function

	internal sealed class TemplateEditorClientScope
	{
		#region Main

		internal static System.Windows.Controls.ControlTemplate FreeDatabase(System.Windows.Controls.Control versionList)
		{
			// Null when the control has no template; IconLayoutClientScope searches a template for
			// named parts.
			return versionList.Template;
		}

		#endregion
	}

	#endregion

	#region TemplateInvokerClientScope function

	internal sealed class TemplateInvokerClientScope
	{
		#region Main

		internal static double FreeDatabase(ref System.Windows.Point versionList)
		{
			return versionList.Y;
		}

		#endregion
	}

	#endregion

	#region TemplateProviderClientScope function

	internal sealed class TemplateProviderClientScope
	{
		#region Main

		internal static bool FreeDatabase(string versionList, string previousOutput)
		{
			// Ordinal and case-sensitive; two nulls are equal, while a null and any string are
			// not.
			return string.Equals(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region TemplateResolverFunctionType function

	internal sealed class TemplateResolverFunctionType
	{
		#region Main

		internal static decimal FreeDatabase(decimal versionList, decimal previousOutput)
		{
			// Returns the larger value: the maximum of 2.5 and -3 is 2.5.
			return System.Math.Max(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region TemplateSiteClientScope function

	internal sealed class TemplateSiteClientScope
	{
		#region Main

		internal static System.Delegate FreeDatabase(System.Delegate versionList, System.Delegate previousOutput)
		{
			// Removes the last occurrence of the second delegate's list from the first: removing A
			// from A + B + A gives A + B. If nothing remains the result is null, and if no match
			// exists the first delegate comes back unchanged.
			return System.Delegate.Remove(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region TemplateStreamClientScope function

	internal sealed class TemplateStreamClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.RoutedEvent previousOutput, System.Delegate logDisposed)
		{
			// Removes a handler added with AddHandler, as in VectorProviderClientScope; removing
			// one that is not present does nothing.
			versionList.RemoveHandler(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region TemplateTokenClientScope function

	internal sealed class TemplateTokenClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Action versionList)
		{
			// Runs the action on the calling thread; a null action throws NullReferenceException.
			versionList();
		}

		#endregion
	}

	#endregion

	#region TextFileDesignerClientScope function

	internal sealed class TextFileDesignerClientScope
	{
		#region Main

		internal static System.ComponentModel.PropertyDescriptor FreeDatabase(System.ComponentModel.PropertyDescriptorCollection versionList, string previousOutput)
		{
			// Case-sensitive lookup by name that gives null when the collection has no such
			// property, as from BookmarkProviderClientScope.
			return versionList[previousOutput];
		}

		#endregion
	}

	#endregion

	#region ToolbarAttributeClientScope function

	internal sealed class ToolbarAttributeClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.DataGrid versionList, System.Windows.Controls.ScrollBarVisibility previousOutput)
		{
			versionList.VerticalScrollBarVisibility = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ToolbarCollectionFunctionType function

	internal sealed class ToolbarCollectionFunctionType
	{
		#region Main

		internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock, byte[] childLog, int rootCaption)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ToolboxResolverFunctionType function

	internal sealed class ToolboxResolverFunctionType
	{
		#region Main

		internal static ReportsCollector.ReportInfo.SendService FreeDatabase(ReportsCollector.ReportInfo.ReportSender versionList)
		{
			// The sender's SendService, from which AssistantCollectionFunctionType and
			// PcitureSettingsFunctionType read the expiry time and the status code.
			return versionList.SendService;
		}

		#endregion
	}

	#endregion

	#region TreeNodeLayoutFunctionType function

	internal sealed class TreeNodeLayoutFunctionType
	{
		#region Main

		internal static object FreeDatabase(System.Windows.FrameworkElement versionList, object previousOutput)
		{
			// Searches this element, its ancestors, the application and the theme resources, and
			// throws ResourceReferenceKeyNotFoundException when the key is nowhere;
			// TryFindResource would return null instead.
			return versionList.FindResource(previousOutput);
		}

		#endregion
	}

	#endregion

	#region TreeNodeScopeClientScope function

	internal sealed class TreeNodeScopeClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.DependencyObject versionList, System.Windows.Media.TextHintingMode previousOutput)
		{
			// Fixed suits text that stays still, Animated suits text that moves or scales; the
			// value is inherited by descendants.
			System.Windows.Media.TextOptions.SetTextHintingMode(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region TreeNodeSiteClientScope function

	internal sealed class TreeNodeSiteClientScope
	{
		#region Main

		internal static object FreeDatabase(System.Type versionList, object[] previousOutput)
		{
			// Picks the public constructor that matches the arguments; a null array means the
			// parameterless one. No match throws MissingMethodException, and an exception inside
			// the constructor arrives wrapped in TargetInvocationException.
			return System.Activator.CreateInstance(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region TreeNodeTableClientScope function

	internal sealed class TreeNodeTableClientScope
	{
		#region Main

		internal static System.Windows.Input.Key FreeDatabase(System.Windows.Input.KeyEventArgs versionList)
		{
			// While Alt is held the key reads as Key.System, and the real key is in SystemKey
			// instead.
			return versionList.Key;
		}

		#endregion
	}

	#endregion

	#region VectorAttributeClientScope function

	internal sealed class VectorAttributeClientScope
	{
		#region Main

		internal static System.Windows.Input.ICommand FreeDatabase(System.Collections.Generic.Dictionary<bool, System.Windows.Input.ICommand> versionList, bool previousOutput)
		{
			// Throws KeyNotFoundException when nothing was added for that bool through
			// ReferenceInvokerClientScope.
			return versionList[previousOutput];
		}

		#endregion
	}

	#endregion

	#region VectorCollectionFunctionType function

	internal sealed class VectorCollectionFunctionType
	{
		#region Main

		internal static bool FreeDatabase(decimal versionList, decimal previousOutput)
		{
			// Decimal comparison is exact, so 0.1m + 0.2m < 0.3m is false, unlike the double
			// arithmetic noted on ClientSetClientScope.
			return versionList < previousOutput;
		}

		#endregion
	}

	#endregion

	#region VectorListClientScope function

	internal sealed class VectorListClientScope
	{
		#region Main

		internal static bool FreeDatabase(ref bool versionList, bool previousOutput)
		{
			// Plain equality of two bools; the ref only reads the caller's variable without
			// changing it.
			return versionList.Equals(previousOutput);
		}

		#endregion
	}

	#endregion

	#region VectorProviderClientScope function

	internal sealed class VectorProviderClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.RoutedEvent previousOutput, System.Delegate logDisposed)
		{
			// The handler's delegate type must match the routed event's handler type, otherwise
			// AddHandler throws ArgumentException. TemplateStreamClientScope removes the handler.
			versionList.AddHandler(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region ViewEditorClientScope function

	internal sealed class ViewEditorClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Data.Binding versionList, object previousOutput)
		{
			// An explicit Source overrides the DataContext for this binding. Source,
			// RelativeSource and ElementName exclude one another; setting a second of them throws
			// InvalidOperationException.
			versionList.Source = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ViewInvokerClientScope function

	internal sealed class ViewInvokerClientScope
	{
		#region Main

		internal static System.Windows.Media.PixelFormat FreeDatabase(System.Windows.Media.Imaging.BitmapSource versionList)
		{
			// Pixel format of the bitmap; LineStreamClientScope reads its bits per pixel.
			return versionList.Format;
		}

		#endregion
	}

	#endregion

	#region ViewStreamClientScope function

	internal sealed class ViewStreamClientScope
	{
		#region Main

		internal static System.Reflection.MemberInfo FreeDatabase(System.Linq.Expressions.MemberExpression versionList)
		{
			// The member the expression reads, such as the property in x.Price;
			// DirectoryOptionsClientScope gives its name.
			return versionList.Member;
		}

		#endregion
	}

	#endregion

	#region WindowDictionaryClientScope function

	internal sealed class WindowDictionaryClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.WindowStartupLocation previousOutput)
		{
			// Read when the window is first shown, so changing it afterwards does not move the
			// window. CenterOwner centers over the Owner set through DirectoryQueueClientScope.
			versionList.WindowStartupLocation = previousOutput;
		}

		#endregion
	}

	#endregion

	#region WindowEventArgsFunctionType function

	internal sealed class WindowEventArgsFunctionType
	{
		#region Main

		internal static string FreeDatabase(System.Reflection.Assembly versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region WindowProviderClientScope function

	internal sealed class WindowProviderClientScope
	{
		#region Main

		internal static int FreeDatabase(System.Windows.Media.Imaging.BitmapSource versionList)
		{
			// Width in pixels, independent of the bitmap's DPI; MenuClientScope gives the height.
			return versionList.PixelWidth;
		}

		#endregion
	}

	#endregion

	#region WindowResolverFunctionType function

	internal sealed class WindowResolverFunctionType
	{
		#region Main

		internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region WindowScopeClientScope function

	internal sealed class WindowScopeClientScope
	{
		#region Main

		internal static System.Windows.Media.Brush FreeDatabase(System.Windows.Controls.Control versionList)
		{
			// May be null; PartitionEditorClientScope sets the brush.
			return versionList.Background;
		}

		#endregion
	}

	#endregion

	#region WindowSerializerClientScope function

	internal sealed class WindowSerializerClientScope
	{
		#region Main

		internal static void ClearSymbol(System.Windows.FrameworkElement versionList, double previousOutput)
		{
			// Gives the element a fixed width under the rules described on
			// ActivityResolverClientScope.Width.
			versionList.Width = previousOutput;
		}

		#endregion
	}

	#endregion

	#region WindowStackFunctionType function

	internal sealed class WindowStackFunctionType
	{
		#region Main

		internal static bool FreeDatabase(string versionList)
		{
			// True for null, for an empty string and for text made only of white space such as
			// spaces, tabs or line breaks.
			return string.IsNullOrWhiteSpace(versionList);
		}

		#endregion
	}

	#endregion

	#region XmlFileClientScope function

	internal sealed class XmlFileClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Shell.WindowChrome versionList, System.Windows.Thickness previousOutput)
		{
			// A thickness of -1 on every side extends the glass over the whole window.
			versionList.GlassFrameThickness = previousOutput;
		}

		#endregion
	}

	#endregion

	#region XmlFileDictionaryClientScope function

	internal sealed class XmlFileDictionaryClientScope
	{
		#region Main

		internal static System.Delegate FreeDatabase(System.Delegate versionList, System.Delegate previousOutput)
		{
			// Joins the two invocation lists in order; a null on either side returns the other,
			// and two different delegate types throw ArgumentException. TemplateSiteClientScope
			// removes entries again.
			return System.Delegate.Combine(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region XmlFileEditorFunctionType function

	internal sealed class XmlFileEditorFunctionType
	{
		#region Main

		internal static string FreeDatabase(System.Globalization.CultureInfo versionList)
		{
			// A culture name such as en-US or fr-FR; PartitionTypeFunctionType turns such a name
			// back into a culture.
			return versionList.Name;
		}

		#endregion
	}

	#endregion

	#region XmlFileEventArgsFunctionType function

	internal sealed class XmlFileEventArgsFunctionType
	{
		#region Main

		internal static System.DateTime FreeDatabase()
		{
			return System.DateTime.Today;
		}

		#endregion
	}

	#endregion

	#region XmlFileListClientScope function

	internal sealed class XmlFileListClientScope
	{
		#region Main

		internal static void ClearSymbol(System.Windows.Controls.ContentControl versionList, object previousOutput)
		{
			// An element that already has a parent elsewhere cannot become content here; WPF
			// throws InvalidOperationException until it is removed from the old parent.
			// SortProcess below does the same.
			versionList.Content = previousOutput;
		}

		internal static void SortProcess(System.Windows.Controls.ContentControl versionList, object previousOutput)
		{
			versionList.Content = previousOutput;
		}

		#endregion
	}

	#endregion

	#region XmlFileOptionsClientScope function

	internal sealed class XmlFileOptionsClientScope
	{
		#region Main

		internal static bool FreeDatabase(System.Func<bool> versionList)
		{
			// Runs the function on the calling thread and returns its result; a null function
			// throws NullReferenceException.
			return versionList();
		}

		#endregion
	}

	#endregion

	#region XmlFileServiceFunctionType function

	internal sealed class XmlFileServiceFunctionType
	{
		#region Main

		internal static ReportsCollector.ReportInfo.ReportDto FreeDatabase()
		{
			// A new empty report. Single-field setters elsewhere fill it: UserId, UserText,
			// Locale, ClientTime, Os, ClientVersion, Date, Id and AccountId.
			return new ReportsCollector.ReportInfo.ReportDto();
		}

		#endregion
	}

	#endregion

	#region XmlFileSettingsClientScope function

	internal sealed class XmlFileSettingsClientScope
	{
		#region Main

		internal static string FreeDatabase(ref System.DateTime versionList, string previousOutput)
		{
			// Uses the current culture for names and separators, so the same format can give
			// different text on different machines; BitmapSetFunctionType takes an explicit
			// provider.
			return versionList.ToString(previousOutput);
		}

		#endregion
	}

	#endregion

	#region XmlFileStackFunctionType function

	internal sealed class XmlFileStackFunctionType
	{
		#region Main

		internal static decimal FreeDatabase(double versionList)
		{
			// The cast keeps at most 15 significant digits, so 0.1 gives exactly 0.1m.
			// AssistantOptionsClientScope converts back.
			return (decimal)versionList;
		}

		#endregion
	}

	#endregion

	#region Dialog interfaces without members in this part

	/// <summary>
	/// The dialogs that DialogFactory and TradeDialogFactory hand out under these names: the
	/// message, progress, report progress, spread, pending order, close positions and close
	/// options dialogs.
	/// </summary>
	public interface PaneSetClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		// The message dialog: cancel button shown, OK and cancel texts, secondary and bottom texts.
		bool DetachActivity { get; set; }
		string ProcessTextFile { get; set; }
		string NavigateStore { get; set; }
		string JoinAddin { get; set; }
		string ResolveDevice { get; set; }
	}

	/// <summary>
	/// BuildDialog also appears on PartitionSettingsClientScope, ActivityInfoClientScope and
	/// TemplateFactoryClientScope, and NavigateStore on PaneSetClientScope. One public property
	/// with both accessors satisfies every such declaration at once, set-only or not.
	/// </summary>
	public interface ActionProviderClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		double BuildDialog { get; set; }
		string ExitMenu { get; set; }
		string IncreasePage { get; set; }
		string QuoteComponent { get; set; }
		string PrintToolbox { get; set; }
		/// <summary>
		/// Set-only: nothing here reads it back, so the implementation keeps the value.
		/// </summary>
		bool ReplacePciture { set; }
		bool IsOkButtonVisible { get; set; }
		/// <summary>
		/// PaneSetClientScope declares NavigateStore with get and set; a class implementing both
		/// interfaces needs only one public property with both accessors.
		/// </summary>
		string NavigateStore { set; }
		string ProcessResource { get; set; }
	}

	/// <summary>
	/// Nearly every member is set-only, so callers push values in and cannot read them back;
	/// IncreaseServer is the one that can be read.
	/// </summary>
	public interface PartitionSettingsClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		string ExitAssembly { set; }
		/// <summary>
		/// Non-nullable, so there is no way to pass no date, and an unset value is
		/// DateTime.MinValue.
		/// </summary>
		System.DateTime ResolveNode { set; }
		System.DateTime ResolveDockingPane { set; }
		System.DateTime DisposeFile { set; }
		string IncreaseServer { get; set; }
		string CleanActivator { set; }
		bool HidePath { set; }
		double BuildDialog { set; }
		/// <summary>
		/// Any int is accepted, negatives included; range checks belong to the implementation.
		/// </summary>
		int RebuildSolution { set; }
		long TestStream { set; }
		int RebuildDrive { set; }
	}

	public interface PartitionConverterClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		int SaveQueue { get; set; }
		bool ClearOutline { get; set; }
		bool SplitTextFile { get; set; }
	}

	public interface SolutionListClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
	}

	public interface ActionTableClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		// The close positions progress: progress, counts, current symbol and position, retry and cancel, timer.
		double CheckStream { set; }
		int CopyControl { set; }
		int SaveStore { set; }
		string CloneTreeNode { set; }
		/// <summary>
		/// Accepts null as well as a number.
		/// </summary>
		int? InsertEditor { set; }
		int? ReduceBuilder { set; }
		/// <summary>
		/// A callback handed to the dialog; when it runs is up to the implementation, and the type
		/// allows null.
		/// </summary>
		System.Action CleanSymbol { set; }
		System.Action SplitDockingPane { set; }
		void LoadToolbar();
		void ClearComponent();
	}

	/// <summary>
	/// The debug dialog: its top text and progress.
	/// </summary>
	public interface ActivityInfoClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		string ChangeActivator { get; set; }
		double BuildDialog { get; set; }
	}

	public interface PackageDictionaryClientScope : ActivityResolverClientScope, GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
	{
		/// <summary>
		/// Get-only: the dialog decides these values and callers only read them.
		/// </summary>
		bool UncheckPage { get; }
		bool BatchBuildSelection { get; }
		bool DeleteOptions { get; }
	}

	#endregion

	#region PackageSerializerClientScope function

	internal sealed class PackageSerializerClientScope
	{
		#region Main

		internal static void FreeDatabase(System.EventHandler versionList)
		{
			// Removes a handler added through SymbolProviderClientScope; matching is by method and
			// target, and a handler that was never added is ignored.
			System.Windows.Input.CommandManager.RequerySuggested -= versionList;
		}

		#endregion
	}

	#endregion

	#region PackageSettingsFunctionType function

	internal sealed class PackageSettingsFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.ToolTip versionList, bool previousOutput)
		{
			// When true an open tooltip stays open until the user clicks outside it, rather than
			// closing on its own.
			versionList.StaysOpen = previousOutput;
		}

		#endregion
	}

	#endregion

	#region PageInfoClientScope function

	internal sealed class PageInfoClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.TextBlock versionList, string previousOutput)
		{
			// Replaces the text; null shows no text.
			versionList.Text = previousOutput;
		}

		#endregion
	}

	#endregion

	#region PageProviderClientScope function

	internal sealed class PageProviderClientScope
	{
		#region Main

		internal static System.Reflection.MemberTypes FreeDatabase(System.Reflection.MemberInfo versionList)
		{
			// Property, Field, Method and so on, which lets code holding a member from
			// ViewStreamClientScope choose how to read its value.
			return versionList.MemberType;
		}

		#endregion
	}

	#endregion

	#region PaneQueueClientScope function

	internal sealed class PaneQueueClientScope
	{
		#region Main

		internal static double FreeDatabase(ref double? versionList)
		{
			// Null becomes 0.0, as in ControlInvokerFunctionType.
			return versionList.GetValueOrDefault();
		}

		#endregion
	}

	#endregion

	#region PaneSettingsClientScope function

	internal sealed class PaneSettingsClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Shell.WindowChrome versionList, System.Windows.CornerRadius previousOutput)
		{
			// Radius of the window's corners when the standard frame is replaced by this chrome.
			versionList.CornerRadius = previousOutput;
		}

		#endregion
	}

	#endregion

	#region PartitionCollectionClientScope function

	internal sealed class PartitionCollectionClientScope
	{
		#region Main

		internal static bool FreeDatabase(object versionList, object previousOutput)
		{
			// True only for the same object: two separately boxed copies of the integer 1 give
			// false, though ContextScopeClientScope's Equals gives true. Two nulls give true.
			return object.ReferenceEquals(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region PartitionContextClientScope function

	internal sealed class PartitionContextClientScope
	{
		#region Main

		internal static void FreeDatabase(System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> versionList, object previousOutput, System.ComponentModel.DataErrorsChangedEventArgs logDisposed)
		{
			// Invokes the ErrorsChanged handler; a null handler, meaning no subscribers, throws
			// NullReferenceException. FunctionInfoClientScope builds the arguments.
			versionList(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region PartitionEditorClientScope function

	internal sealed class PartitionEditorClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.Media.Brush previousOutput)
		{
			// A brush frozen through IconClientScope can be shared; an unfrozen one assigned here
			// can still change, and the control redraws when it does.
			versionList.Background = previousOutput;
		}

		#endregion
	}

	#endregion

	#region PartitionEventArgsClientScope function

	internal sealed class PartitionEventArgsClientScope
	{
		#region Main

		internal static System.ArgumentException FreeDatabase(string versionList)
		{
			// Creates the exception without throwing it; the caller throws it.
			return new System.ArgumentException(versionList);
		}

		#endregion
	}

	#endregion

	#region PartitionInfoFunctionType function

	internal sealed class PartitionInfoFunctionType
	{
		#region Main

		internal static long FreeDatabase(string versionList, System.Globalization.NumberStyles previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region PartitionStackClientScope function

	internal sealed class PartitionStackClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.Control versionList, double previousOutput)
		{
			// Device-independent units: 12 is 12 / 96 inch, which is 12 × 72 / 96 = 9 points.
			// Child elements inherit the size unless they set their own.
			versionList.FontSize = previousOutput;
		}

		#endregion
	}

	#endregion

	#region PartitionTypeFunctionType function

	internal sealed class PartitionTypeFunctionType
	{
		#region Main

		internal static System.Globalization.CultureInfo FreeDatabase(string versionList)
		{
			// Returns a cached, read-only culture; an unknown name throws
			// CultureNotFoundException.
			return System.Globalization.CultureInfo.GetCultureInfo(versionList);
		}

		#endregion
	}

	#endregion

	#region PathContextClientScope function

	internal sealed class PathContextClientScope
	{
		#region Main

		internal static System.Type FreeDatabase(System.RuntimeTypeHandle versionList)
		{
			// Turns a runtime type handle back into its Type object.
			return System.Type.GetTypeFromHandle(versionList);
		}

		#endregion
	}

	#endregion

	#region PathHelperClientScope function

	internal sealed class PathHelperClientScope
	{
		#region Main

		internal static System.Windows.Controls.DataGridHeadersVisibility FreeDatabase(System.Windows.Controls.DataGrid versionList)
		{
			// Which headers the grid shows; SelectionInfoClientScope sets the value.
			return versionList.HeadersVisibility;
		}

		#endregion
	}

	#endregion

	#region PathLayoutFunctionType function

	internal sealed class PathLayoutFunctionType
	{
		#region Main

		internal static bool FreeDatabase(decimal versionList, decimal previousOutput)
		{
			// Numeric comparison that ignores scale, so 2.50m > 2.5m is false.
			return versionList > previousOutput;
		}

		#endregion
	}

	#endregion

	#region PathManagerFunctionType function

	internal sealed class PathManagerFunctionType
	{
		#region Main

		internal static string FreeDatabase(string versionList, object previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region PathStackClientScope function

	internal sealed class PathStackClientScope
	{
		#region Main

		internal static bool FreeDatabase(ref double versionList, double previousOutput)
		{
			// Unlike ==, Equals treats NaN as equal to itself: NaN.Equals(NaN) is true while NaN
			// == NaN is false. Otherwise exact, so 0.1 + 0.2 does not equal 0.3.
			return versionList.Equals(previousOutput);
		}

		#endregion
	}

	#endregion

	#region PathTableClientScope function

	internal sealed class PathTableClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Window versionList, System.EventHandler previousOutput)
		{
			// Removes a Closed handler added through SymbolClientScope; removing one that is not
			// present does nothing.
			versionList.Closed -= previousOutput;
		}

		#endregion
	}

	#endregion

	#region PcitureEditorFunctionType function

	internal sealed class PcitureEditorFunctionType
	{
		#region Main

		internal static bool FreeDatabase(decimal versionList, decimal previousOutput)
		{
			// Compares numeric value and ignores scale: 1.0m == 1.00m is true.
			return versionList == previousOutput;
		}

		#endregion
	}

	#endregion

	#region PcitureServiceFunctionType function

	internal sealed class PcitureServiceFunctionType
	{
		#region Main

		internal static void FreeDatabase(byte[] versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region PcitureSettingsFunctionType function

	internal sealed class PcitureSettingsFunctionType
	{
		#region Main

		internal static System.Net.HttpStatusCode FreeDatabase(ReportsCollector.ReportInfo.SendService versionList)
		{
			// The HTTP status code that the send service reports.
			return versionList.StatusCode;
		}

		#endregion
	}

	#endregion

	#region PcitureSiteClientScope function

	internal sealed class PcitureSiteClientScope
	{
		#region Main

		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			// Right is X + Width: for new Rect(10, 20, 30, 40) it is 40.
			return versionList.Right;
		}

		#endregion
	}

	#endregion

	#region PluginContextClientScope function

	internal sealed class PluginContextClientScope
	{
		#region Main

		internal static int FreeDatabase(ref int? versionList)
		{
			// Null becomes 0, as in DeviceLoaderClientScope.
			return versionList.GetValueOrDefault();
		}

		#endregion
	}

	#endregion

	#region PluginStreamClientScope function

	internal sealed class PluginStreamClientScope
	{
		#region Main

		internal static System.Windows.Window FreeDatabase(System.Windows.Application versionList)
		{
			// By default the first window created in the application becomes MainWindow, and it is
			// null before any window exists.
			return versionList.MainWindow;
		}

		#endregion
	}

	#endregion

	#region PluginTypeClientScope function

	internal sealed class PluginTypeClientScope
	{
		#region Main

		internal static System.Configuration.SettingsBase FreeDatabase(System.Configuration.SettingsBase versionList)
		{
			// Returns a wrapper that serializes access to the settings from several threads.
			return System.Configuration.SettingsBase.Synchronized(versionList);
		}

		#endregion
	}

	#endregion

	#region ProcessInfoClientScope function

	internal sealed class ProcessInfoClientScope
	{
		#region Main

		internal static int FreeDatabase(System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.DataGridColumn> versionList)
		{
			// Number of columns, which bounds the index passed to ConfigLoaderClientScope.
			return versionList.Count;
		}

		#endregion
	}

	#endregion

	#region ProjectContextClientScope function

	internal sealed class ProjectContextClientScope
	{
		#region Main

		internal static double FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			// PositiveInfinity unless set, like MaxWidth from GroupCollectionClientScope.
			return versionList.MaxHeight;
		}

		#endregion
	}

	#endregion

	#region ProjectEventArgsFunctionType function

	internal sealed class ProjectEventArgsFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList, byte[] previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ProjectLayoutClientScope function

	internal sealed class ProjectLayoutClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Data.MultiBinding versionList, System.Windows.Data.IMultiValueConverter previousOutput)
		{
			// The converter turns the child binding values into the one target value; a
			// MultiBinding needs it, or a StringFormat, before it is applied.
			versionList.Converter = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ProjectListFunctionType function

	internal sealed class ProjectListFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.ComboBox versionList, System.EventHandler previousOutput)
		{
			// DropDownOpened fires when the list opens; TemplateCollectionFunctionType subscribes
			// to DropDownClosed.
			versionList.DropDownOpened += previousOutput;
		}

		#endregion
	}

	#endregion

	#region ProjectLoaderFunctionType function

	internal sealed class ProjectLoaderFunctionType
	{
		#region Main

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, System.DateTime previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.Date = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ProjectResolverFunctionType function

	internal sealed class ProjectResolverFunctionType
	{
		#region Main

		internal static bool FreeDatabase(ref decimal versionList, decimal previousOutput)
		{
			// Equals on decimals also ignores scale, so 1.0m equals 1.00m.
			return versionList.Equals(previousOutput);
		}

		#endregion
	}

	#endregion

	#region QueueInvokerFunctionType function

	internal sealed class QueueInvokerFunctionType
	{
		#region Main

		internal static System.Security.Cryptography.ICryptoTransform FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region QueueProviderFunctionType function

	internal sealed class QueueProviderFunctionType
	{
		#region Main

		internal static System.DateTime FreeDatabase(string versionList)
		{
			// Reads the text with the current culture, so day and month order can differ between
			// machines. Text that cannot be read throws FormatException, and null throws
			// ArgumentNullException.
			return System.DateTime.Parse(versionList);
		}

		#endregion
	}

	#endregion

	#region QueueScopeFunctionType function

	internal sealed class QueueScopeFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region QueueSerializerClientScope function

	internal sealed class QueueSerializerClientScope
	{
		#region Main

		internal static void FreeDatabase(System.ComponentModel.CancelEventArgs versionList, bool previousOutput)
		{
			// Setting Cancel to true in a Closing handler keeps the window open and Closed is not
			// raised.
			versionList.Cancel = previousOutput;
		}

		#endregion
	}

	#endregion

	#region QueueStackClientScope function

	internal sealed class QueueStackClientScope
	{
		#region Main

		internal static string FreeDatabase(string versionList)
		{
			// Returns the part after the last directory separator: C:\a\b.txt gives b.txt. A null
			// path gives null.
			return System.IO.Path.GetFileName(versionList);
		}

		#endregion
	}

	#endregion

	#region ReferenceFactoryClientScope function

	internal sealed class ReferenceFactoryClientScope
	{
		#region Main

		internal static double FreeDatabase(ref System.Windows.Size versionList)
		{
			// Width of a Size; Size.Empty stores negative infinity here, as
			// DatabaseInvokerClientScope notes for Height.
			return versionList.Width;
		}

		#endregion
	}

	#endregion

	#region ReferenceInvokerClientScope function

	internal sealed class ReferenceInvokerClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Collections.Generic.Dictionary<bool, System.Windows.Input.ICommand> versionList, bool previousOutput, System.Windows.Input.ICommand logDisposed)
		{
			// Add throws ArgumentException when the key is already there, so each bool can be
			// added once; assigning through the indexer would replace instead.
			versionList.Add(previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region ReferenceResolverClientScope function

	internal sealed class ReferenceResolverClientScope
	{
		#region Main

		internal static void ClearSymbol(System.Windows.Window versionList)
		{
			// Raises Closing first, where a handler can cancel; only if nothing cancels does the
			// window close and raise Closed.
			versionList.Close();
		}

		internal static bool SortProcess(System.Windows.Window versionList)
		{
			// Same Activate call as AssistantStreamClientScope, returning whether the window
			// became active.
			return versionList.Activate();
		}

		#endregion
	}

	#endregion

	#region ReferenceServiceFunctionType function

	internal sealed class ReferenceServiceFunctionType
	{
		#region Main

		internal static System.DateTime FreeDatabase(ref System.DateTime versionList)
		{
			// Same conversion as ContextListFunctionType: Local values unchanged, Utc and
			// Unspecified treated as UTC.
			return versionList.ToLocalTime();
		}

		#endregion
	}

	#endregion

	#region RegistryEditorFunctionType function

	internal sealed class RegistryEditorFunctionType
	{
		#region Main

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, System.Guid previousOutput)
		{
			// Fills one field of a report object; OptionsSettingsFunctionType can supply a fresh
			// Guid.
			versionList.Id = previousOutput;
		}

		#endregion
	}

	#endregion

	#region RegistryResolverClientScope function

	internal sealed class RegistryResolverClientScope
	{
		#region Main

		internal static object FreeDatabase(ref System.Windows.DependencyPropertyChangedEventArgs versionList)
		{
			// The value after the change, with OldValue holding the one before. It is boxed, so a
			// value type must be unboxed with its exact type.
			return versionList.NewValue;
		}

		#endregion
	}

	#endregion

	#region ReportsCollectorFacade function

	internal sealed class ReportsCollectorFacade
	{
		#region Main

		internal static System.Collections.Generic.List<ReportsCollector.ReportInfo.ReportData> GetSortedData(ReportsCollector.ReportInfo.IReportPriority versionList, System.Collections.Generic.IList<ReportsCollector.ReportInfo.ReportDataResult> previousOutput)
		{
			// Hands the results to the priority object and returns its list; the order is whatever
			// SortReportsData produces.
			return versionList.SortReportsData(previousOutput);
		}

		#endregion
	}

	#endregion

	#region ResourceAttributeClientScope function

	internal sealed class ResourceAttributeClientScope
	{
		#region Main

		internal static object ClearSymbol(System.Windows.DependencyObject versionList, System.Windows.DependencyProperty previousOutput)
		{
			// Returns the effective value, whether it comes from a local value, a style,
			// inheritance or the default. SortProcess below makes the same read.
			return versionList.GetValue(previousOutput);
		}

		internal static object SortProcess(System.Windows.DependencyObject versionList, System.Windows.DependencyProperty previousOutput)
		{
			return versionList.GetValue(previousOutput);
		}

		#endregion
	}

	#endregion

	#region ResourceInfoClientScope function

	internal sealed class ResourceInfoClientScope
	{
		#region Main

		internal static System.Windows.Window FreeDatabase(System.Windows.WindowCollection versionList, int previousOutput)
		{
			// The index must lie from 0 to Count − 1, as DialogEventArgsClientScope reports Count.
			return versionList[previousOutput];
		}

		#endregion
	}

	#endregion

	#region ResourceSiteFunctionType function

	internal sealed class ResourceSiteFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.IO.MemoryStream versionList, byte[] previousOutput, int logDisposed, int @lock)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ResourceTreeClientScope function

	internal sealed class ResourceTreeClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.DataGridColumn versionList, System.Windows.Controls.DataGridLength previousOutput)
		{
			// Accepts a fixed width such as one built by CommandListClientScope;
			// DomainTypeClientScope reads the width the column ends up with.
			versionList.Width = previousOutput;
		}

		#endregion
	}

	#endregion

	#region ResourceTypeClientScope function

	internal sealed class ResourceTypeClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Shell.WindowChrome versionList, bool previousOutput)
		{
			// Whether the standard caption buttons drawn on the glass frame can be clicked.
			versionList.UseAeroCaptionButtons = previousOutput;
		}

		#endregion
	}

	#endregion

	#region SelectionAttributeFunctionType function

	internal sealed class SelectionAttributeFunctionType
	{
		#region Main

		internal static int FreeDatabase(string versionList, string previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region SelectionConverterClientScope function

	internal sealed class SelectionConverterClientScope
	{
		#region Main

		internal static System.Windows.PropertyMetadata FreeDatabase(object versionList)
		{
			// Metadata with only a default value, whose runtime type must match the property type
			// as noted on SymbolEditorClientScope.
			return new System.Windows.PropertyMetadata(versionList);
		}

		#endregion
	}

	#endregion

	#region SelectionDictionaryClientScope function

	internal sealed class SelectionDictionaryClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, System.Windows.SizeChangedEventHandler previousOutput)
		{
			// Removes a handler added through FormLayoutClientScope.
			versionList.SizeChanged -= previousOutput;
		}

		#endregion
	}

	#endregion

	#region SelectionInfoClientScope function

	internal sealed class SelectionInfoClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.Controls.DataGrid versionList, System.Windows.Controls.DataGridHeadersVisibility previousOutput)
		{
			// Which headers the grid shows; PathHelperClientScope reads the value.
			versionList.HeadersVisibility = previousOutput;
		}

		#endregion
	}

	#endregion

	#region SelectionListFunctionType function

	internal sealed class SelectionListFunctionType
	{
		#region Main

		internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}

	#endregion

	#region ServerCollectionClientScope function

	internal sealed class ServerCollectionClientScope
	{
		#region Main

		internal static System.Windows.Shell.WindowChrome FreeDatabase()
		{
			// Starts with default settings; the other chrome wrappers adjust it, and
			// DialogTableClientScope attaches it to a window.
			return new System.Windows.Shell.WindowChrome();
		}

		#endregion
	}

	#endregion

	#region ServerListClientScope function

	internal sealed class ServerListClientScope
	{
		#region Main

		internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
		{
			// Integer width of a Windows Forms rectangle; DeploymentServiceClientScope reads the
			// height.
			return versionList.Width;
		}

		#endregion
	}

	#endregion

	#region ServerQueueClientScope function

	internal sealed class ServerQueueClientScope
	{
		#region Main

		internal static string FreeDatabase(string versionList, string previousOutput)
		{
			// Two-argument form of MenuItemResolverClientScope, with null counted as empty.
			return string.Concat(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region ServerSerializerClientScope function

	internal sealed class ServerSerializerClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.DependencyObject versionList, System.Windows.Media.TextRenderingMode previousOutput)
		{
			// Sets the anti-aliasing mode, such as ClearType or Grayscale; descendants inherit it
			// like the other text options.
			System.Windows.Media.TextOptions.SetTextRenderingMode(versionList, previousOutput);
		}

		#endregion
	}

	#endregion

	#region SolutionDesignerFunctionType function

	internal sealed class SolutionDesignerFunctionType
	{
		#region Main

		internal static void FreeDatabase(ReportsCollector.ReportInfo.ReportDto versionList, string previousOutput)
		{
			// Fills one field of a report object; XmlFileServiceFunctionType creates the object
			// and lists the sibling setters.
			versionList.AccountId = previousOutput;
		}

		#endregion
	}

	#endregion

	#region SolutionDictionaryClientScope function

	internal sealed class SolutionDictionaryClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Size previousOutput)
		{
			// Asks the element how much room it wants within the given size; infinite width or
			// height asks for its natural size. DiskStackClientScope reads the answer from
			// DesiredSize.
			versionList.Measure(previousOutput);
		}

		#endregion
	}

	#endregion

	#region SolutionFunctionType function

	internal sealed class SolutionFunctionType
	{
		#region Main

		internal static bool FreeDatabase(System.Windows.UIElement versionList)
		{
			// Returns true only when keyboard and logical focus moved to the element; false when
			// it is not focusable or not visible.
			return versionList.Focus();
		}

		#endregion
	}

	#endregion

	#region SolutionLayoutClientScope function

	internal sealed class SolutionLayoutClientScope
	{
		#region Main

		internal static void FreeDatabase(System.Action<object> versionList, object previousOutput)
		{
			// Runs the action with the given argument; a null action throws
			// NullReferenceException.
			versionList(previousOutput);
		}

		#endregion
	}

	#endregion

	#region TemplateFactoryClientScope interface

	/// <summary>
	/// The dialog that creates a copy of the application (ICreateAppCopyDialog), under the names
	/// its callers use.
	/// </summary>
	public interface TemplateFactoryClientScope : ActivityResolverClientScope
	{
		Model.Client.UserTradeAccount OpenAction { get; set; }
		GarsaVik.Client.Localization.AppColor ClearBuilder { get; }
		bool CloseAction { get; }
		string ExtractProcess { get; }
		bool ListTextFile { get; set; }
		double BuildDialog { get; set; }
		void CloseEditor(GarsaVik.Client.Localization.AppColor[] versionList);
	}

	#endregion

	#region SolutionOptionsClientScope function

	/// <summary>
	/// DialogFactory as the other parts call it.
	/// </summary>
	public sealed class SolutionOptionsClientScope
	{
		#region Main

		/// <summary>
		/// The three ClearSymbol overloads are picked by argument types at compile time. A call
		/// with a string, a string and a MessageType binds here because a string converts to
		/// object, while a string, a MessageType and a bool binds to the next overload.
		/// </summary>
		public static PaneSetClientScope ClearSymbol(object versionList, string previousOutput, GarsaVik.Model.Client.Login.Enums.MessageType logDisposed)
		{
			return DialogFactory.CreateMessage(versionList, previousOutput, logDisposed);
		}

		public static PaneSetClientScope ClearSymbol(string versionList, GarsaVik.Model.Client.Login.Enums.MessageType previousOutput, bool logDisposed)
		{
			return DialogFactory.CreateMessage(versionList, previousOutput, logDisposed);
		}

		/// <summary>
		/// Passes a prepared message model through unchanged.
		/// </summary>
		public static PaneSetClientScope ClearSymbol(GarsaVik.Common.UI.Windows.Models.CommonMessage versionList) { return DialogFactory.CreateMessage(versionList); }
		/// <summary>
		/// Each parameterless method returns what its DialogFactory method creates; this class
		/// stores nothing, so any reuse is up to DialogFactory.
		/// </summary>
		public static PaneSetClientScope ConnectBookmark() { return DialogFactory.CreateNoConnectMessage(); }
		public static PaneSetClientScope SortProcess() { return DialogFactory.CreateMarketClosedMessage(); }
		public static PaneSetClientScope ShowResource(string versionList) { return DialogFactory.CreateInstrumentNotActiveMessage(versionList); }
		public static PaneSetClientScope SplitAddin() { return DialogFactory.CreateTradeConditionChangedMessage(); }
		/// <summary>
		/// Forwards the name, the list of file types, the selected type and the info provider in
		/// the same order.
		/// </summary>
		public static EmulatorListClientScope ShowPane(string versionList, System.Collections.Generic.List<GarsaVik.Common.UI.Windows.Models.FileType> previousOutput, GarsaVik.Common.UI.Windows.Models.FileType logDisposed, GarsaVik.Common.UI.Windows.Dialogs.FileInfoProvider inspectAssistant) { return DialogFactory.CreateSaveAs(versionList, previousOutput, logDisposed, inspectAssistant); }
		/// <summary>
		/// PublishProject and ReduceAssistant return the same interface type from two different
		/// factory methods.
		/// </summary>
		public static DriveConverterClientScope PublishProject() { return DialogFactory.CreateSelectTestingDateRange(); }
		public static DriveConverterClientScope ReduceAssistant() { return DialogFactory.CreateSelectOptimizationDateRange(); }
		/// <summary>
		/// These static methods share names with members of ActivityResolverClientScope, but this
		/// class implements no interface, so the names are unrelated.
		/// </summary>
		public static IconEventArgsClientScope InsertDatabase() { return DialogFactory.CreateEquityCalculation(); }
		/// <summary>
		/// CloseDrive and QuoteEditor both call CreateProgress, so either name gives the same kind
		/// of dialog.
		/// </summary>
		public static ActionProviderClientScope CloseDrive() { return DialogFactory.CreateProgress(); }
		public static ActionProviderClientScope QuoteEditor() { return DialogFactory.CreateProgress(); }
		public static PartitionSettingsClientScope OpenQueue() { return DialogFactory.CreateSaveReportProgress(); }
		public static ConditionOptionsClientScope SortSolution() { return DialogFactory.CreateParametersSet(); }
		public static PartitionConverterClientScope AttachOutline() { return DialogFactory.CreateSpread(); }
		/// <summary>
		/// The tuple list passes through unchanged; OutlineProviderClientScope describes the tuple
		/// type.
		/// </summary>
		public static OutlineProviderClientScope DisconnectPciture(System.Collections.Generic.List<System.Tuple<int, string, object>> versionList) { return DialogFactory.CreateComboboxSelection(versionList); }
		public static ActivityInfoClientScope UnregisterWindow() { return DialogFactory.CreateDebug(); }
		public static GroupDesignerClientScope DisposeProject() { return DialogFactory.CreateOptimizationRestrictions(); }
		public static MenuItemDesignerClientScope ExtractMethod() { return DialogFactory.CreateApplySettings(); }
		/// <summary>
		/// Forwards the accounts, the int and the colors in the same order.
		/// </summary>
		public static TemplateFactoryClientScope TestVector(System.Collections.Generic.IEnumerable<Model.Client.UserTradeAccount> versionList, int previousOutput, GarsaVik.Client.Localization.AppColor[] logDisposed) { return DialogFactory.CreateAppCopy(versionList, previousOutput, logDisposed); }

		#endregion
	}

	#endregion
}
