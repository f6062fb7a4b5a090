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
	internal sealed class SelectOptimizationDateRangeView : BaseWindowView, IComponentConnector
	{
		internal AdvancedDatePicker _datePicker;

		private bool _contentLoaded;

		public SelectOptimizationDateRangeView(object viewModel) : base(viewModel)
		{
			InitializeComponent();
			global::Common.UI.ActivatorEventArgsFunctionType.FreeDatabase(this, viewModel);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (_contentLoaded)
				return;

			_contentLoaded = true;
			var resourceLocater = new Uri("/Common.UI;component/views/dialog/selectoptimizationdaterangeview.xaml", UriKind.Relative);
			global::Common.UI.NetworkDictionaryFunctionType.FreeDatabase(this, resourceLocater);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					_datePicker = (AdvancedDatePicker)target;
					break;

				case 2:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((AdvancedButton)target, ButtonOkOnClick);
					break;

				case 3:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((AdvancedButton)target, ButtonCancelOnClick);
					break;

				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
