namespace Common.UI
{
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
    public interface ActivityResolverClientScope : GarsaVik.Client.LayoutControls.Common.IResultable, AddinStackClientScope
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
		#endregion
	}

	#endregion

	#region AspectListClientScope function
	internal sealed class AspectListClientScope
	{
		#region Main
		internal static readonly AspectListClientScope versionList;
		#endregion
	}

	#endregion

	#region AspectLoaderClientScope function

	internal sealed class AspectLoaderClientScope
	{
		#region Main

		protected internal static readonly AspectLoaderClientScope versionList;

		#endregion
	}

	#endregion

	#region AspectOptionsClientScope function

	internal sealed class AspectOptionsClientScope
	{
		#region Main

		protected internal static readonly AspectOptionsClientScope versionList;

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

		#endregion
	}

	#endregion

	#region AspectTokenClientScope function
	internal sealed class AspectTokenClientScope
	{
		#region Main
		internal static readonly AspectTokenClientScope versionList;
		#endregion
	}

	#endregion

	#region AssemblyAttributeClientScope function

	internal sealed class AssemblyAttributeClientScope
	{
		#region Main
		protected internal static readonly AssemblyAttributeClientScope versionList;
		#endregion
	}

	#endregion

	#region AssemblyDesignerClientScope function

	internal sealed class AssemblyDesignerClientScope
	{
		#region Main

		protected internal static readonly AssemblyDesignerClientScope versionList;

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

		#endregion
	}

	#endregion

	#region AssistantStackFunctionType function

	internal sealed class AssistantStackFunctionType
	{
		#region Main

		protected internal static readonly AssistantStackFunctionType versionList;

		#endregion
	}

	#endregion

	#region AssistantStreamClientScope function

	internal sealed class AssistantStreamClientScope
	{
		#region Main

		protected internal static readonly AssistantStreamClientScope versionList;

		#endregion
	}

	#endregion

	#region AssistantTableClientScope function

	internal sealed class AssistantTableClientScope
	{
		#region Main
		internal static readonly AssistantTableClientScope versionList;
		#endregion
	}

	#endregion

	#region BitmapEventArgsFunctionType function

	internal sealed class BitmapEventArgsFunctionType
	{
		#region Main

		protected internal static readonly BitmapEventArgsFunctionType versionList;

		#endregion
	}

	#endregion

	#region BitmapSetFunctionType function

	internal sealed class BitmapSetFunctionType
	{
		#region Main
		internal static readonly BitmapSetFunctionType versionList;
		#endregion
	}

	#endregion

	#region BookmarkConverterClientScope function

	internal sealed class BookmarkConverterClientScope
	{
		#region Main
		internal static readonly BookmarkConverterClientScope versionList;
		#endregion
	}

	#endregion

	#region BookmarkDesignerClientScope function

	internal sealed class BookmarkDesignerClientScope
	{
		#region Main
		internal static readonly BookmarkDesignerClientScope versionList;
		#endregion
	}

	#endregion

	#region BookmarkHelperClientScope function

	internal sealed class BookmarkHelperClientScope
	{
		#region Main

		internal static readonly BookmarkHelperClientScope versionList;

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

		#endregion
	}

	#endregion

	#region BookmarkSiteClientScope function

	internal sealed class BookmarkSiteClientScope
	{
		#region Main

		internal static readonly BookmarkSiteClientScope versionList;

		#endregion
	}

	#endregion

	#region BookmarkTypeClientScope function

	internal sealed class BookmarkTypeClientScope
	{
		#region Main

		protected internal static readonly BookmarkTypeClientScope versionList;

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
		#endregion
	}

	#endregion

	#region BuilderTypeClientScope function
	internal sealed class BuilderTypeClientScope
	{
		#region Main
		protected internal static readonly BuilderTypeClientScope versionList;
		#endregion
	}

	#endregion

	#region ClientDictionaryFunctionType function
	internal sealed class ClientDictionaryFunctionType
	{
		#region Main
		protected internal static readonly ClientDictionaryFunctionType versionList;
		#endregion
	}

	#endregion

	#region ClientFactoryClientScope function
	internal sealed class ClientFactoryClientScope
	{
		#region Main
		internal static readonly ClientFactoryClientScope versionList;
		#endregion
	}

	#endregion

	#region ClientQueueClientScope function

	internal sealed class ClientQueueClientScope
	{
		#region Main

		protected internal static readonly ClientQueueClientScope versionList;

		#endregion
	}

	#endregion

	#region ClientResolverClientScope function
	internal sealed class ClientResolverClientScope
	{
		#region Main
		protected internal static readonly ClientResolverClientScope versionList;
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
		#endregion
	}

	#endregion

	#region CommandLoaderClientScope function
	internal sealed class CommandLoaderClientScope
	{
		#region Main
		internal static readonly CommandLoaderClientScope versionList;
		#endregion
	}

	#endregion

	#region CommandScopeFunctionType function

	internal sealed class CommandScopeFunctionType
	{
		#region Main

		protected internal static readonly CommandScopeFunctionType versionList;

		#endregion
	}

	#endregion

	#region CommandSettingsFunctionType function
	internal sealed class CommandSettingsFunctionType
	{
		#region Main
		protected internal static readonly CommandSettingsFunctionType versionList;
		#endregion
	}

	#endregion

	#region CommandTableFunctionType function
	internal sealed class CommandTableFunctionType
	{
		#region Main
		protected internal static readonly CommandTableFunctionType versionList;
		#endregion
	}

	#endregion

	#region ComponentEditorFunctionType function
	internal sealed class ComponentEditorFunctionType
	{
		#region Main
		protected internal static readonly ComponentEditorFunctionType versionList;
		#endregion
	}

	#endregion

	#region ComponentServiceFunctionType function
	internal sealed class ComponentServiceFunctionType
	{
		#region Main
		internal static readonly ComponentServiceFunctionType versionList;
		#endregion
	}

	#endregion

	#region ComponentSettingsClientScope function

	internal sealed class ComponentSettingsClientScope
	{
		#region Main

		internal static readonly ComponentSettingsClientScope versionList;

		#endregion
	}

	#endregion

	#region ComponentTypeFunctionType function

	internal sealed class ComponentTypeFunctionType
	{
		#region Main

		protected internal static readonly ComponentTypeFunctionType versionList;

		#endregion
	}

	#endregion

	#region ConditionCollectionFunctionType function

	internal sealed class ConditionCollectionFunctionType
	{
		#region Main

		protected internal static readonly ConditionCollectionFunctionType versionList;

		#endregion
	}

	#endregion

	#region ConditionInvokerClientScope function

	internal sealed class ConditionInvokerClientScope
	{
		#region Main
		internal static readonly ConditionInvokerClientScope versionList;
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

		#endregion
	}

	#endregion

	#region ConditionSettingsClientScope function

	internal sealed class ConditionSettingsClientScope
	{
		#region Main
		internal static readonly ConditionSettingsClientScope versionList;
		#endregion
	}

	#endregion

	#region ConfigInvokerFunctionType function

	internal sealed class ConfigInvokerFunctionType
	{
		#region Main
		internal static readonly ConfigInvokerFunctionType versionList;
		#endregion
	}

	#endregion

	#region ConfigLoaderClientScope function

	internal sealed class ConfigLoaderClientScope
	{
		#region Main

		protected internal static readonly ConfigLoaderClientScope versionList;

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
		#endregion
	}

	#endregion

	#region ConnectionLoaderClientScope function

	internal sealed class ConnectionLoaderClientScope
	{
		#region Main
		internal static readonly ConnectionLoaderClientScope versionList;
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

		#endregion
	}

	#endregion

	#region ConnectionSiteFunctionType function

	internal sealed class ConnectionSiteFunctionType
	{
		#region Main

		protected internal static readonly ConnectionSiteFunctionType versionList;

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

		#endregion
	}

	#endregion

	#region ContextEditorClientScope function
	internal sealed class ContextEditorClientScope
	{
		#region Main
		internal static readonly ContextEditorClientScope versionList;
		#endregion
	}

	#endregion

	#region ContextInvokerClientScope function
	internal sealed class ContextInvokerClientScope
	{
		#region Main

		internal static readonly ContextInvokerClientScope versionList;

		#endregion
	}

	#endregion

	#region ContextListFunctionType function
	internal sealed class ContextListFunctionType
	{
		#region Main
		internal static readonly ContextListFunctionType versionList;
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
		#endregion
	}

	#endregion

	#region ControlSettingsClientScope function

	internal sealed class ControlSettingsClientScope
	{
		#region Main

		protected internal static readonly ControlSettingsClientScope versionList;

		#endregion
	}

	#endregion

	#region ControlTreeFunctionType function

	internal sealed class ControlTreeFunctionType
	{
		#region Main

		protected internal static readonly ControlTreeFunctionType versionList;

		#endregion
	}

	#endregion

	#region DatabaseInvokerClientScope function

	internal sealed class DatabaseInvokerClientScope
	{
		#region Main
		internal static readonly DatabaseInvokerClientScope versionList;
		#endregion
	}

	#endregion

	#region DatabaseOptionsFunctionType function
	internal sealed class DatabaseOptionsFunctionType
	{
		#region Main
		protected internal static readonly DatabaseOptionsFunctionType versionList;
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
		#endregion
	}

	#endregion

	#region DeploymentServiceClientScope function
	internal sealed class DeploymentServiceClientScope
	{
		#region Main
		internal static readonly DeploymentServiceClientScope versionList;
		#endregion
	}

	#endregion

	#region DeploymentSetFunctionType function
	internal sealed class DeploymentSetFunctionType
	{
		#region Main
		protected internal static readonly DeploymentSetFunctionType versionList;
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
		#endregion
	}

	#endregion

	#region DeviceDesignerFunctionType function

	internal sealed class DeviceDesignerFunctionType
	{
		#region Main

		protected internal static readonly DeviceDesignerFunctionType versionList;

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
		#endregion
	}

	#endregion

	#region DeviceOptionsClientScope function
	internal sealed class DeviceOptionsClientScope
	{
		#region Main
		internal static readonly DeviceOptionsClientScope versionList;
		#endregion
	}

	#endregion

	#region DeviceSettingsClientScope function
	internal sealed class DeviceSettingsClientScope
	{
		#region Main
		internal static readonly DeviceSettingsClientScope versionList;
		#endregion
	}

	#endregion

	#region DeviceStreamFunctionType function

	internal sealed class DeviceStreamFunctionType
	{
		#region Main
		internal static readonly DeviceStreamFunctionType versionList;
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

		#endregion
	}

	#endregion

	#region DialogHelperClientScope function

	internal sealed class DialogHelperClientScope
	{
		#region Main

		protected internal static readonly DialogHelperClientScope versionList;

		#endregion
	}

	#endregion

	#region DialogInvokerClientScope function

	internal sealed class DialogInvokerClientScope
	{
		#region Main

		protected internal static readonly DialogInvokerClientScope versionList;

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
		#endregion
	}

	#endregion

	#region DirectoryClientScope function
	internal sealed class DirectoryClientScope
	{
		#region Main
		internal static readonly DirectoryClientScope versionList;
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

		#endregion
	}

	#endregion

	#region DirectoryQueueClientScope function

	internal sealed class DirectoryQueueClientScope
	{
		#region Main
		internal static readonly DirectoryQueueClientScope versionList;
		#endregion
	}

	#endregion

	#region DirectorySettingsClientScope function
	internal sealed class DirectorySettingsClientScope
	{
		#region Main

		protected internal static readonly DirectorySettingsClientScope versionList;

		#endregion
	}

	#endregion

	#region DirectoryTypeClientScope function
	internal sealed class DirectoryTypeClientScope
	{
		#region Main
		internal static readonly DirectoryTypeClientScope versionList;
		#endregion
	}

	#endregion

	#region DiskInfoFunctionType function
	internal sealed class DiskInfoFunctionType
	{
		#region Main

		protected internal static readonly DiskInfoFunctionType versionList;

		#endregion
	}

	#endregion

	#region DiskOptionsClientScope function

	internal sealed class DiskOptionsClientScope
	{
		#region Main

		protected internal static readonly DiskOptionsClientScope versionList;

		#endregion
	}

	#endregion

	#region DiskSettingsFunctionType function

	internal sealed class DiskSettingsFunctionType
	{
		#region Main

		protected internal static readonly DiskSettingsFunctionType versionList;

		#endregion
	}

	#endregion

	#region DiskSiteClientScope function
	internal sealed class DiskSiteClientScope
	{
		#region Main

		protected internal static readonly DiskSiteClientScope versionList;

		#endregion
	}

	#endregion

	#region DiskStackClientScope function
	internal sealed class DiskStackClientScope
	{
		#region Main
		protected internal static readonly DiskStackClientScope versionList;
		#endregion
	}

	#endregion

	#region DiskStreamFunctionType function

	internal sealed class DiskStreamFunctionType
	{
		#region Main

		protected internal static readonly DiskStreamFunctionType versionList;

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

		#endregion
	}

	#endregion

	#region DockingPaneTokenClientScope function
	internal sealed class DockingPaneTokenClientScope
	{
		#region Main
		internal static readonly DockingPaneTokenClientScope versionList;
		#endregion
	}

	#endregion

	#region DomainClientScope function
	internal sealed class DomainClientScope
	{
		#region Main

		protected internal static readonly DomainClientScope versionList;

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

		#endregion
	}

	#endregion

	#region DomainTypeClientScope function
	internal sealed class DomainTypeClientScope
	{
		#region Main
		protected internal static readonly DomainTypeClientScope versionList;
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
		#endregion
	}

	#endregion

	#region DriveInvokerClientScope function

	internal sealed class DriveInvokerClientScope
	{
		#region Main
		internal static readonly DriveInvokerClientScope versionList;
		#endregion
	}

	#endregion

	#region DriveProviderClientScope function

	internal sealed class DriveProviderClientScope
	{
		#region Main
		internal static readonly DriveProviderClientScope versionList;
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

		#endregion
	}

	#endregion

	#region EmulatorTokenClientScope function
	internal sealed class EmulatorTokenClientScope
	{
		#region Main
		internal static readonly EmulatorTokenClientScope versionList;
		#endregion
	}

	#endregion

	#region FileAttributeClientScope function

	internal sealed class FileAttributeClientScope
	{
		#region Main
		internal static readonly FileAttributeClientScope versionList;
		#endregion
	}

	#endregion

	#region FileContextClientScope function

	internal sealed class FileContextClientScope
	{
		#region Main
		internal static readonly FileContextClientScope versionList;
		#endregion
	}

	#endregion

	#region FileHelperFunctionType function
	internal sealed class FileHelperFunctionType
	{
		#region Main
		protected internal static readonly FileHelperFunctionType versionList;
		#endregion
	}

	#endregion

	#region FileLayoutClientScope function

	internal sealed class FileLayoutClientScope
	{
		#region Main
		internal static readonly FileLayoutClientScope versionList;
		#endregion
	}

	#endregion

	#region FileOptionsFunctionType function

	internal sealed class FileOptionsFunctionType
	{
		#region Main
		internal static readonly FileOptionsFunctionType versionList;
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

		#endregion
	}

	#endregion

	#region FileSiteFunctionType function

	internal sealed class FileSiteFunctionType
	{
		#region Main

		protected internal static readonly FileSiteFunctionType versionList;

		#endregion
	}

	#endregion

	#region FileTreeClientScope function
	internal sealed class FileTreeClientScope
	{
		#region Main
		internal static readonly FileTreeClientScope versionList;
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
		#endregion
	}

	#endregion

	#region FormLayoutClientScope function

	internal sealed class FormLayoutClientScope
	{
		#region Main
		internal static readonly FormLayoutClientScope versionList;
		#endregion
	}

	#endregion

	#region FormQueueClientScope function

	internal sealed class FormQueueClientScope
	{
		#region Main

		protected internal static readonly FormQueueClientScope versionList;

		#endregion
	}

	#endregion

	#region FormTypeClientScope function

	internal sealed class FormTypeClientScope
	{
		#region Main

		protected internal static readonly FormTypeClientScope versionList;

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
		#endregion
	}

	#endregion

	#region FunctionLayoutFunctionType function
	internal sealed class FunctionLayoutFunctionType
	{
		#region Main

		protected internal static readonly FunctionLayoutFunctionType versionList;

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
		#endregion
	}

	#endregion

	#region IconClientScope function

	internal sealed class IconClientScope
	{
		#region Main

		protected internal static readonly IconClientScope versionList;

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
		#endregion
	}

	#endregion

	#region IconOptionsFunctionType function
	internal sealed class IconOptionsFunctionType
	{
		#region Main
		internal static readonly IconOptionsFunctionType versionList;
		#endregion
	}

	#endregion

	#region ImageEventArgsFunctionType function
	internal sealed class ImageEventArgsFunctionType
	{
		#region Main
		internal static readonly ImageEventArgsFunctionType versionList;
		#endregion
	}

	#endregion

	#region ImageFactoryClientScope function

	internal sealed class ImageFactoryClientScope
	{
		#region Main

		protected internal static readonly ImageFactoryClientScope versionList;

		#endregion
	}

	#endregion

	#region ImageManagerClientScope function
	internal sealed class ImageManagerClientScope
	{
		#region Main
		internal static readonly ImageManagerClientScope versionList;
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

		#endregion
	}

	#endregion

	#region ImageStreamFunctionType function

	internal sealed class ImageStreamFunctionType
	{
		#region Main

		protected internal static readonly ImageStreamFunctionType versionList;
		#endregion
	}

	#endregion

	#region LineProviderClientScope function

	internal sealed class LineProviderClientScope
	{
		#region Main
		internal static readonly LineProviderClientScope versionList;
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
		#endregion
	}

	#endregion

	#region MenuItemResolverClientScope function
	internal sealed class MenuItemResolverClientScope
	{
		#region Main
		internal static readonly MenuItemResolverClientScope versionList;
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
		#endregion
	}

	#endregion

	#region MenuItemStackFunctionType function

	internal sealed class MenuItemStackFunctionType
	{
		#region Main

		protected internal static readonly MenuItemStackFunctionType versionList;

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
		#endregion
	}

	#endregion

	#region MenuManagerClientScope function
	internal sealed class MenuManagerClientScope
	{
		#region Main
		protected internal static readonly MenuManagerClientScope versionList;
		#endregion
	}

	#endregion

	#region MenuScopeFunctionType function

	internal sealed class MenuScopeFunctionType
	{
		#region Main

		protected internal static readonly MenuScopeFunctionType versionList;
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

		#endregion
	}

	#endregion

	#region MethodLayoutClientScope function
	internal sealed class MethodLayoutClientScope
	{
		#region Main
		internal static readonly MethodLayoutClientScope versionList;
		#endregion
	}

	#endregion

	#region MethodResolverClientScope function

	internal sealed class MethodResolverClientScope
	{
		#region Main
		internal static readonly MethodResolverClientScope versionList;
		#endregion
	}

	#endregion

	#region MethodTableFunctionType function

	internal sealed class MethodTableFunctionType
	{
		#region Main
		internal static readonly MethodTableFunctionType versionList;
		#endregion
	}

	#endregion

	#region MethodTreeClientScope function
	internal sealed class MethodTreeClientScope
	{
		#region Main

		protected internal static readonly MethodTreeClientScope versionList;

		#endregion
	}

	#endregion

	#region NetworkDictionaryFunctionType function
	internal sealed class NetworkDictionaryFunctionType
	{
		#region Main
		internal static readonly NetworkDictionaryFunctionType versionList;
		#endregion
	}

	#endregion

	#region NetworkInvokerClientScope function
	internal sealed class NetworkInvokerClientScope
	{
		#region Main
		internal static readonly NetworkInvokerClientScope versionList;
		#endregion
	}

	#endregion

	#region NetworkListFunctionType function

	internal sealed class NetworkListFunctionType
	{
		#region Main

		internal static readonly NetworkListFunctionType versionList;

		#endregion
	}

	#endregion

	#region NetworkLoaderClientScope function

	internal sealed class NetworkLoaderClientScope
	{
		#region Main
		protected internal static readonly NetworkLoaderClientScope versionList;
		#endregion
	}

	#endregion

	#region NetworkScopeFunctionType function

	internal sealed class NetworkScopeFunctionType
	{
		#region Main

		internal static readonly NetworkScopeFunctionType versionList;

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
		#endregion
	}

	#endregion

	#region OptionsStreamFunctionType function
	internal sealed class OptionsStreamFunctionType
	{
		#region Main
		internal static readonly OptionsStreamFunctionType versionList;
		#endregion
	}

	#endregion

	#region OptionsTreeClientScope function

	internal sealed class OptionsTreeClientScope
	{
		#region Main
		internal static readonly OptionsTreeClientScope versionList;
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
		#endregion
	}

	#endregion

	#region OutlineLayoutFunctionType function

	internal sealed class OutlineLayoutFunctionType
	{
		#region Main

		protected internal static readonly OutlineLayoutFunctionType versionList;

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
		#endregion
	}

	#endregion

	#region OutlineServiceFunctionType function
	internal sealed class OutlineServiceFunctionType
	{
		#region Main
		internal static readonly OutlineServiceFunctionType versionList;
		#endregion
	}

	#endregion
}
