using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Common.UI.Windows.Views
{
	internal sealed class SelectTestingDateRangeView : BaseWindowView, IComponentConnector
	{
		internal AdvancedDatePicker _datePicker;

		internal AdvancedDatePicker _datePickerTo;

		private bool _contentLoaded;

		public SelectTestingDateRangeView(object viewModel) : base(viewModel)
		{
			InitializeComponent();
			global::Common.UI.ActivatorEventArgsFunctionType.FreeDatabase(this, viewModel);

			if (_datePickerTo != null)
			{
				_datePickerTo.EnabledDateStartChanged += OnDatePickerEnabledDateStartChanged;
				global::Common.UI.DeviceDesignerFunctionType.FreeDatabase(_datePickerTo, OnDatePickerCalendarOpened);
			}
		}

		private void OnDatePickerCalendarOpened(object sender, RoutedEventArgs e)
		{
			OnDatePickerEnabledDateStartChanged(null, null);
		}

		private void OnDatePickerEnabledDateStartChanged(object sender, EventArgs e)
		{
			if (_datePickerTo.TodayButton != null)
				global::Common.UI.DomainClientScope.FreeDatabase(_datePickerTo.TodayButton,
					global::Common.UI.CommandScopeFunctionType.FreeDatabase(global::Common.UI.ActionTreeFunctionType
						.FreeDatabase(_datePickerTo), global::Common.UI.MethodTableFunctionType.FreeDatabase())
						? (global::Common.UI.TreeNodeLayoutFunctionType.FreeDatabase(_datePickerTo,
							global::Common.UI.ControlOptionsClientScope.FreeDatabase(24681)) as Style)
						: (global::Common.UI.TreeNodeLayoutFunctionType.FreeDatabase(_datePickerTo,
							global::Common.UI.ControlOptionsClientScope.FreeDatabase(24648)) as Style));
		}

		private void ButtonOkOnClick(object sender, RoutedEventArgs e)
		{
			var currentViewModel = global::Common.UI.OptionsStreamFunctionType.FreeDatabase(this)
				as global::Common.UI.SelectDateRangeViewModel;

			if (currentViewModel != null)
			{
				if (global::Common.UI.ComponentServiceFunctionType.FreeDatabase(currentViewModel.From,
					    currentViewModel.MinimalDate) || global::Common.UI.ComponentServiceFunctionType.FreeDatabase(
					    currentViewModel.To, currentViewModel.MinimalDate))
				{
					currentViewModel.ResetRange();
					return;
				}
			}

			Close(true);
		}

		private void ButtonCancelOnClick(object sender, RoutedEventArgs e)
		{
			Close(false);
		}

		private void OnDatePickerCalendarClosed(object sender, RoutedEventArgs e)
		{
			if (_datePickerTo != null)
			{
				if (_datePicker != null)
					_datePickerTo.EnabledDateStart = _datePicker.SelectedDateTime;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (_contentLoaded)
				return;

			_contentLoaded = true;
			var resourceLocater = new Uri("/Common.UI;component/views/dialog/selecttestingdaterangeview.xaml", UriKind.Relative);
			global::Common.UI.NetworkDictionaryFunctionType.FreeDatabase(this, resourceLocater);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
				{
					var val = (AdvancedDatePicker)target;
					_datePicker = val;
					global::Common.UI.DeploymentSetFunctionType.FreeDatabase(val, OnDatePickerCalendarClosed);
					break;
				}
				case 2:
					_datePickerTo = (AdvancedDatePicker)target;
					break;

				case 3:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((AdvancedButton)target, ButtonOkOnClick);
					break;

				case 4:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((AdvancedButton)target, ButtonCancelOnClick);
					break;

				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
