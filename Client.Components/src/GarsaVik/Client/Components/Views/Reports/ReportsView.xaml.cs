namespace GarsaVik.Client.Components.Views.Reports
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using DevExpress.Xpf.Charts;
    using DevExpress.Xpf.Grid;
    using GFX.Charts;
    using LayoutControls.Tools.DxGrid;

    /// <summary>
    /// Interaction logic for ReportsView.xaml
    /// </summary>
    public sealed partial class ReportsView : System.Windows.Controls.UserControl, System.IDisposable, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl _gridTradeResults;

        private GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl _gridCriterions;

        private GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl _gridParameters1;

        private GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl _gridParameters;

        internal System.Windows.Controls.Border _borderIndicators;

        private GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl _gridTradingQuality2;

        internal System.Windows.Controls.Border BorderChartControl;

        private GarsaVik.Client.GFX.Charts.BalanceChart _balanceChart;

        internal System.Windows.Documents.Run logDisposed;

        private GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl _gridCurrencies;

        private GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl _gridTradeSystems;

        private bool _contentLoaded;

        #pragma warning disable 1591
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = global::Client.Components.Node.FreeDatabase(global::Client.Components.AssistantManager.FreeDatabase(25377), System.UriKind.Relative);
            global::Client.Components.StoreInvoker.FreeDatabase(this, resourceLocater);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate ConnectBookmark(System.Type connectionId, string eventName) {
            return global::Client.Components.TemplateManager.FreeDatabase(connectionId, this, eventName);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 2:
                _gridTradeResults = ((GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl)(target));
                global::Client.Components.IconCollection.FreeDatabase(_gridTradeResults, new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.GridControlOnCurrentItemChanged));
                break;
            case 3:
                _gridCriterions = ((GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl)(target));
                global::Client.Components.IconCollection.FreeDatabase(_gridCriterions, new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.GridControlOnCurrentItemChanged));
                break;
            case 4:
                _gridParameters1 = ((GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl)(target));
                global::Client.Components.IconCollection.FreeDatabase(_gridParameters1, new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.GridControlOnCurrentItemChanged));
                break;
            case 5:
                _gridParameters = ((GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl)(target));
                global::Client.Components.IconCollection.FreeDatabase(_gridParameters, new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.GridControlOnCurrentItemChanged));
                break;
            case 6:
                _borderIndicators = ((System.Windows.Controls.Border)(target));
                break;
            case 7:
                _gridTradingQuality2 = ((GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl)(target));
                global::Client.Components.IconCollection.FreeDatabase(_gridTradingQuality2, new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.GridControlOnCurrentItemChanged));
                break;
            case 8:
                this.BorderChartControl = ((System.Windows.Controls.Border)(target));
                break;
            case 9:
                global::Client.Components.StubResolver.FreeDatabase(global::Client.Components.MemoryInfo.FreeComponent(target), new System.Windows.Input.MouseEventHandler(this.ProfitabilityChartOnMouseMove));
                global::Client.Components.SelectionType.FreeDatabase(global::Client.Components.MemoryInfo.FreeComponent(target), new System.Windows.Input.MouseEventHandler(this.ProfitabilityChartOnMouseLeave));
                break;
            case 10:
                _balanceChart = ((GarsaVik.Client.GFX.Charts.BalanceChart)(target));
                break;
            case 11:
                this.logDisposed = ((System.Windows.Documents.Run)(target));
                break;
            case 12:
                _gridCurrencies = ((GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl)(target));
                global::Client.Components.IconCollection.FreeDatabase(_gridCurrencies, new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.GridControlOnCurrentItemChanged));
                break;
            case 13:
                _gridTradeSystems = ((GarsaVik.Client.LayoutControls.Tools.DxGrid.DxGridControl)(target));
                global::Client.Components.IconCollection.FreeDatabase(_gridTradeSystems, new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.GridControlOnCurrentItemChanged));
                break;
            default:
                _contentLoaded = true;
                break;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                global::Client.Components.PcitureList.FreeDatabase(global::Client.Components.ConnectionOptions.FreeComponent(target), new System.Windows.RoutedEventHandler(this.TradeSystemListCheckBoxOnClick));
                break;
            case 14:
                global::Client.Components.PcitureList.FreeDatabase(global::Client.Components.ConnectionOptions.FreeComponent(target), new System.Windows.RoutedEventHandler(this.TradeSystemListCheckBoxOnClick));
                break;
            }
        }
    }
}
namespace Client.Components {
    public struct BuilderLayout {
        private double _value;
        public double Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
        public override string ToString() {
            return global::Client.Components.VectorInvoker.FreeDatabase(global::Client.Components.BitmapDictionary.FreeDatabase(this.Value), global::Client.Components.AssistantManager.FreeDatabase(25578));
        }
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static double FreeDatabase(BuilderLayout versionList) {
            return versionList.Value;
        }
    }
}
namespace GarsaVik.Client.Components.Views.Popups {
    public partial class SettingTheLevelView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        internal System.Windows.Controls.TextBlock Temp;
        private System.Windows.Controls.Button OkBtn;
        private System.Windows.Controls.Button CancelBtn;
        private bool _contentLoaded;
        public SettingTheLevelView() {
            this.InitializeComponent();
            global::Client.Components.PcitureList.FreeDatabase(this.OkBtn, new System.Windows.RoutedEventHandler(this.OkBtnOnClick));
            global::Client.Components.PcitureList.FreeDatabase(this.CancelBtn, new System.Windows.RoutedEventHandler(this.CancelBtnOnClick));
        }
        private System.Windows.Window Owner {
            get {
                return global::Client.Components.SolutionTable.FreeDatabase(this);
            }
        }
        private void OkBtnOnClick(object sender, System.Windows.RoutedEventArgs routedEventArgs) {
            System.Windows.Window owner = this.Owner;
            if ((object)owner == null) {
                return;
            }
            global::Client.Components.AddinSet.FreeDatabase(owner, new System.Nullable<bool>(true));
            global::Client.Components.ViewSettings.FreeDatabase(owner);
        }
        private void CancelBtnOnClick(object sender, System.Windows.RoutedEventArgs routedEventArgs) {
            System.Windows.Window owner = this.Owner;
            if ((object)owner == null) {
                return;
            }
            global::Client.Components.ViewSettings.FreeDatabase(owner);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = global::Client.Components.Node.FreeDatabase(global::Client.Components.AssistantManager.FreeDatabase(25581), System.UriKind.Relative);
            global::Client.Components.StoreInvoker.FreeDatabase(this, resourceLocater);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.Temp = ((System.Windows.Controls.TextBlock)(target));
                break;
            case 2:
                this.OkBtn = ((System.Windows.Controls.Button)(target));
                break;
            case 3:
                this.CancelBtn = ((System.Windows.Controls.Button)(target));
                break;
            default:
                this._contentLoaded = true;
                break;
            }
        }
    }
}
namespace GarsaVik.Client.Components.Views {
    public partial class TestingHistoryView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        bool _contentLoaded;
        public TestingHistoryView(object versionList) {
            global::Client.Components.ViewCollection.ClearSymbol(this, versionList);
            this.InitializeComponent();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = global::Client.Components.Node.FreeDatabase(global::Client.Components.AssistantManager.FreeDatabase(25715), System.UriKind.Relative);
            global::Client.Components.StoreInvoker.FreeDatabase(this, resourceLocater);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate ClearSymbol(System.Type connectionId, string eventName) {
            return global::Client.Components.TemplateManager.FreeDatabase(connectionId, this, eventName);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
    }
}
namespace Client.Components {
    internal sealed class ActionDesigner {
        internal static byte[] FreeComponent(int versionList)
        {
            return new byte[versionList];
        }
    }
    internal sealed class ActionService {
        internal static global::System.RuntimeTypeHandle FreeComponent() {
            return typeof(global::GarsaVik.Client.Components.Components.MarketAnalysis.Logs.Models.LogsModel).TypeHandle;
        }
    }
    internal sealed class ActivatorSet {
        internal static global::GarsaVik.Client.ViewModel.Common.IGridSortableViewModel FreeComponent(object versionList)
        {
            return versionList as global::GarsaVik.Client.ViewModel.Common.IGridSortableViewModel;
        }
    }
    internal sealed class Activity {
        internal static global::System.RuntimeTypeHandle FreeComponent() {
            return typeof(global::Client.Components.NodeTree).TypeHandle;
        }
    }
    internal sealed class ActivityType {
        internal static global::System.RuntimeTypeHandle FreeComponent() {
            return typeof(global::GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.Models.ImmediateExecutionModel).TypeHandle;
        }
    }
    internal sealed class AddinTree {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::System.Windows.Visibility).TypeHandle;
        }
    }
    internal sealed class AspectScope {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::GarsaVik.Client.Components.Models.ModelHistoryOrders).TypeHandle;
        }
    }
    internal sealed class AspectService {
        internal static global::DevExpress.Xpf.Grid.GridControl[] FreeComponent(int versionList)
        {
            return new global::DevExpress.Xpf.Grid.GridControl[versionList];
        }
    }
    internal sealed class Assembly {
        internal static global::System.RuntimeTypeHandle FreeComponent() { return typeof(global::GarsaVik.Client.Components.Models.Programming.ModelProgramming).TypeHandle; }
    }
    internal sealed class AssistantEventArgs {
        internal static global::GarsaVik.Client.LayoutControls.VerticalRangeRuler FreeComponent(object versionList) { return ((global::GarsaVik.Client.LayoutControls.VerticalRangeRuler)(versionList)); }
    }
    internal sealed class AssistantScope {
        internal static global::System.RuntimeTypeHandle FreeComponent() {
            return typeof(global::GarsaVik.Client.Components.Components.TestingReports.Models.TestingReportsModel).TypeHandle;
        }
    }
    internal sealed class BitmapInfo {
        internal static global::System.ComponentModel.PropertyChangedEventHandler FreeComponent(object versionList)
        {
            return ((global::System.ComponentModel.PropertyChangedEventHandler)(versionList));
        }
    }
    internal sealed class BitmapList {
        internal static System.Delegate FreeComponent(object versionList)
        {
            return ((global::System.Delegate)(versionList));
        }
    }
    internal sealed class BookmarkContext {
        internal static int FreeComponent(string[] versionList) {
            return versionList.Length;
        }
    }
    internal sealed class BookmarkFactory {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(double).TypeHandle;
        }
    }
    internal sealed class BookmarkSerializer {
        internal static void FreeComponent(ref System.Nullable<System.Guid> versionList)
        {
            versionList = default(System.Nullable<System.Guid>);
        }
    }
    internal sealed class BookmarkTree {
        internal static global::GarsaVik.DTO.NotificationBaseDTO FreeComponent(object versionList)
        {
            return versionList as global::GarsaVik.DTO.NotificationBaseDTO;
        }
    }
    internal sealed class BuilderSet {
        internal static global::GarsaVik.Client.LayoutControls.Tools.DxGrid.GridColumn FreeComponent(object versionList) {
            return ((global::GarsaVik.Client.LayoutControls.Tools.DxGrid.GridColumn)(versionList));
        }
    }
    internal sealed class BuilderStack {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::GarsaVik.Client.Components.Components.ProgramManagement.Charts.ManagementChartsModel).TypeHandle;
        }
    }
    internal sealed class ClientType {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(object).TypeHandle;
        }
    }
    internal sealed class CommandResolver {
        internal static global::Model.Client.MoneyTransferLog FreeComponent(object versionList) {
            return versionList as global::Model.Client.MoneyTransferLog;
        }
    }
    internal sealed class CommandTree {
        internal static global::GarsaVik.Client.ViewModel.Market.InstrumentVm FreeComponent(object versionList) {
            return ((global::GarsaVik.Client.ViewModel.Market.InstrumentVm)(versionList));
        }
    }
    internal sealed class ConditionLayout {
        internal static global::System.Tuple<global::Model.Instrument, string, global::GarsaVik.Client.ViewModel.Trade.OrderManagement.OrderOperation> FreeComponent(object versionList) {
            return ((global::System.Tuple<global::Model.Instrument, string, global::GarsaVik.Client.ViewModel.Trade.OrderManagement.OrderOperation>)(versionList));
        }
    }
    internal sealed class ConditionStream {
        internal static global::Client.Components.NodeTree FreeComponent(object versionList)
        {
            return ((global::Client.Components.NodeTree)(versionList));
        }
    }
    internal sealed class ConfigProvider {
        internal static global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.BoolParameter FreeComponent(object versionList) {
            return versionList as global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.BoolParameter;
        }
    }
    internal sealed class ConfigStack {
        internal static void FreeComponent(ref System.Nullable<double> versionList) {
            versionList = default(System.Nullable<double>);
        }
    }
    internal sealed class ConnectionConverter {
        internal static global::Common.UI.ActivityResolverClientScope FreeComponent(object versionList) {
            return ((global::Common.UI.ActivityResolverClientScope)(versionList));
        }
    }
    internal sealed class ConnectionDictionary {
        internal static global::GarsaVik.Client.ViewModel.Trade.ActivePositionViewModel FreeComponent(object versionList)
        {
            return versionList as global::GarsaVik.Client.ViewModel.Trade.ActivePositionViewModel;
        }
    }
    internal sealed class ConnectionEditor {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::GarsaVik.Client.Components.Models.Reports.ModelReports).TypeHandle;
        }
    }
    internal sealed class ConnectionOptions {
        internal static global::System.Windows.Controls.CheckBox FreeComponent(object versionList)
        {
            return ((global::System.Windows.Controls.CheckBox)(versionList));
        }
    }
    internal sealed class ConnectionScope {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::GarsaVik.Client.Components.Components.TestingStrategies.Parameters.Models.TestingParametersModel).TypeHandle;
        }
    }
    internal sealed class ConnectionSerializer {
        internal static global::GarsaVik.Client.ViewModel.Signals.SignalVm FreeComponent(object versionList) {
            return ((global::GarsaVik.Client.ViewModel.Signals.SignalVm)(versionList));
        }
    }
    internal sealed class ConnectionToken {
        internal static global::System.Windows.Controls.StackPanel FreeComponent(object versionList) {
            return ((global::System.Windows.Controls.StackPanel)(versionList));
        }
    }
    internal sealed class ContextInfo {
        internal static global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.DecimalNumberParameter FreeComponent(object versionList) {
            return versionList as global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.DecimalNumberParameter;
        }
    }
    internal sealed class ContextManager {
        internal static byte[] FreeComponent(object versionList) {
            return ((byte[])(versionList));
        }
    }
    internal sealed class ContextStack {
        internal static global::GarsaVik.Client.LayoutControls.AdvancedToggleButton FreeComponent(object versionList) {
            return ((global::GarsaVik.Client.LayoutControls.AdvancedToggleButton)(versionList));
        }
    }
    internal sealed class ControlFactory {
        internal static global::System.Reflection.ConstructorInfo FreeComponent(object versionList) {
            return ((global::System.Reflection.ConstructorInfo)(versionList));
        }
    }
    internal sealed class ControlQueue {
        internal static global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> FreeComponent(object versionList) {
            return ((global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)(versionList));
        }
    }
    internal sealed class ControlToken {
        internal static global::GarsaVik.Client.ViewModel.Reports.IReportPositionVm FreeComponent(object versionList)
        {
            return ((global::GarsaVik.Client.ViewModel.Reports.IReportPositionVm)(versionList));
        }
    }
    internal sealed class ControlType {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::GarsaVik.Client.Components.Models.Reports.ModelHistoryOrdersReports).TypeHandle;
        }
    }
    internal sealed class DatabaseDictionary {
        internal static global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.SeriesViewModel FreeComponent(object versionList)
        {
            return versionList as global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.SeriesViewModel;
        }
    }
    internal sealed class Deployment {
        internal static global::GarsaVik.Client.Components.Tools.PipeDTO FreeComponent(object versionList) {
            return ((global::GarsaVik.Client.Components.Tools.PipeDTO)(versionList));
        }
    }
    internal sealed class DeploymentManager {
        internal static void FreeComponent(ref System.Runtime.CompilerServices.TaskAwaiter<global::Model.Client.SoundSignal> versionList) {
            versionList = default(System.Runtime.CompilerServices.TaskAwaiter<global::Model.Client.SoundSignal>);
        }
    }
    internal sealed class DeploymentSerializer {
        internal static global::System.Windows.Documents.Run FreeComponent(object versionList) {
            return ((global::System.Windows.Documents.Run)(versionList));
        }
    }
    internal sealed class DeviceInfo {
        internal static global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.FloatNumberParameter FreeComponent(object versionList)
        {
            return versionList as global::GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types.FloatNumberParameter;
        }
    }
    internal sealed class DeviceResolver {
        internal static string FreeComponent(object versionList)
        {
            return versionList as string;
        }
    }
    internal sealed class DialogEditor {
        internal static global::GarsaVik.Client.View.ProgramManagement.Parameters.OptimizationParametersListView FreeComponent(object versionList) {
            return ((global::GarsaVik.Client.View.ProgramManagement.Parameters.OptimizationParametersListView)(versionList));
        }
    }
    internal sealed class DialogLoader {
        internal static global::Model.Client.StrategyNotFoundException FreeComponent(object versionList) {
            return versionList as global::Model.Client.StrategyNotFoundException;
        }
    }
    internal sealed class DialogStream {
        internal static void FreeComponent(ref System.TimeSpan versionList) {
            versionList = default(System.TimeSpan);
        }
    }
    internal sealed class DialogType {
        internal static global::System.Windows.Controls.Border FreeComponent(object versionList) {
            return ((global::System.Windows.Controls.Border)(versionList));
        }
    }
    internal sealed class DirectoryAttribute {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::Client.Components.ImageStack).TypeHandle;
        }
    }
    internal sealed class DirectoryEditor {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::GarsaVik.Client.Components.Components.TestingStrategies.BalanceChart.Models.TestingBalanceChartModel).TypeHandle;
        }
    }
    internal sealed class DirectoryProvider {
        internal static global::GarsaVik.Client.ViewModel.Trade.ActivePositionViewModel FreeComponent(object versionList) {
            return ((global::GarsaVik.Client.ViewModel.Trade.ActivePositionViewModel)(versionList));
        }
    }
    internal sealed class DirectorySerializer {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::GarsaVik.Client.Components.Components.ProgramManagement.Explorer.ManagementExplorerModel).TypeHandle;
        }
    }
    internal sealed class DiskConverter {
        internal static global::System.Windows.Controls.MenuItem FreeComponent(object versionList) {
            return ((global::System.Windows.Controls.MenuItem)(versionList));
        }
    }
    internal sealed class DiskQueue {
        internal static global::System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(global::Client.Components.PartitionService).TypeHandle;
        }
    }
    internal sealed class DiskResolver {
        internal static global::DevExpress.Xpf.Editors.SpinEdit FreeComponent(object versionList) {
            return versionList as global::DevExpress.Xpf.Editors.SpinEdit;
        }
    }
}
