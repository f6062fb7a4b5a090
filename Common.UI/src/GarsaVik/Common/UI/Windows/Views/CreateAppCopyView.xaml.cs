using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Common.UI.Windows.Views
{
	internal sealed class CreateAppCopyView : BaseWindowView, IComponentConnector
	{
		private ToolTip _warningToolTip;

		private readonly global::Common.UI.SelectTradingPlatformVM _viewModel;

		internal StackPanel CopySettingsPart;

		internal CheckBox marketCheckBox;

		internal CheckBox reportsCheckBox;

		internal CheckBox managementCheckBox;

		internal AdvancedButton OkButton;

		private bool _contentLoaded;

		public CreateAppCopyView(object viewModel) : base(viewModel)
		{
			InitializeComponent();
			_viewModel = viewModel as global::Common.UI.SelectTradingPlatformVM;
		}

		private void OnProgressBarFinished(object sender, RoutedEventArgs e)
		{
			try
			{
				Close(true);
			}
			catch (WindowNotFoundException)
			{
			}
		}

		private void ChexkBoxOnClick(object sender, RoutedEventArgs e)
		{
			var chexkBox = sender as CheckBox;
			var chexkBox2 = chexkBox;
			if (chexkBox2 == null)
				return;

			bool? @checked = global::Common.UI.ConnectionSiteFunctionType.FreeDatabase(chexkBox2);
			if (!global::Common.UI.TemplateDictionaryClientScope.FreeDatabase(ref @checked))
				return;

			bool? isChecked = global::Common.UI.ConnectionSiteFunctionType.FreeDatabase(chexkBox);
			if (global::Common.UI.ControlResolverFunctionType.FreeDatabase(ref isChecked))
				return;

			var viewModel = _viewModel;
			if (viewModel == null)
				return;

			if (viewModel.IsMarketSelected)
				return;

			if (viewModel.IsReportsSelected)
				return;

			if (viewModel.IsManagementSelected)
				return;

			global::Common.UI.ControlTreeFunctionType.FreeDatabase(chexkBox, true);
			var createAppCopyView = this;
			var toolTip = global::Common.UI.FileOptionsFunctionType.FreeDatabase();
			global::Common.UI.PackageSettingsFunctionType.FreeDatabase(toolTip, false);
			global::Common.UI.NodeAttributeFunctionType.FreeDatabase(toolTip, true);
			global::Common.UI.XmlFileListClientScope.SortProcess(toolTip, GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_CreateAppCopy_CheckBox_Tooltip);
			createAppCopyView._warningToolTip = toolTip;
		}

		private void OnComboBoxDropDownOpened(object sender, EventArgs e)
		{
			_viewModel.IsComboOpened = true;
		}

		private void OnComboBoxDropDownClosed(object sender, EventArgs e)
		{
			_viewModel.IsComboOpened = false;
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded)
				return;

			_contentLoaded = true;
			var resourceLocater = new Uri("/Common.UI;component/views/dialog/createappcopyview.xaml", UriKind.Relative);
			global::Common.UI.NetworkDictionaryFunctionType.FreeDatabase(this, resourceLocater);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					CopySettingsPart = (StackPanel)target;
					break;

				case 2:
				{
					var val = (ComboBox)target;
					global::Common.UI.ProjectListFunctionType.FreeDatabase(val, OnComboBoxDropDownOpened);
					global::Common.UI.TemplateCollectionFunctionType.FreeDatabase(val, OnComboBoxDropDownClosed);
					break;
				}
				case 3:
					marketCheckBox = (CheckBox)target;
					global::Common.UI.FileSiteFunctionType.FreeDatabase(marketCheckBox, ChexkBoxOnClick);
					break;

				case 4:
					reportsCheckBox = (CheckBox)target;
					global::Common.UI.FileSiteFunctionType.FreeDatabase(reportsCheckBox, ChexkBoxOnClick);
					break;

				case 5:
					managementCheckBox = (CheckBox)target;
					global::Common.UI.FileSiteFunctionType.FreeDatabase(managementCheckBox, ChexkBoxOnClick);
					break;

				case 6:
					((GarsaVik.Client.LayoutControls.ProgressBar)target).Finished += OnProgressBarFinished;
					break;

				case 7:
					OkButton = (AdvancedButton)target;
					global::Common.UI.FileSiteFunctionType.FreeDatabase(OkButton, ButtonOkOnClick);
					break;

				case 8:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((AdvancedButton)target, ButtonCancelOnClick);
					break;

				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
