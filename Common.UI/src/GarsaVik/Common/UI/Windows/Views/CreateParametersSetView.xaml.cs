using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Common.UI.Windows.Views
{
	internal sealed class CreateParametersSetView : BaseWindowView, IComponentConnector
	{
		private readonly global::Common.UI.CreateParametersSetViewModel _viewModel;

		internal TextBox TxtBoxName;

		private bool _contentLoaded;

		public CreateParametersSetView(global::Common.UI.CreateParametersSetViewModel viewModel) : base(viewModel)
		{
			_viewModel = viewModel;
			InitializeComponent();
			global::Common.UI.ImageResolverFunctionType.FreeDatabase(this, ViewLoaded);
		}

		private void ViewLoaded(object sender, RoutedEventArgs e)
		{
			bool isFocused = global::Common.UI.SolutionFunctionType.FreeDatabase(TxtBoxName);
			IInputElement keyboardFocusedElement = global::Common.UI.DriveInfoFunctionType
				.FreeDatabase(TxtBoxName);

			global::Common.UI.StoreTokenFunctionType.FreeDatabase(TxtBoxName, 0);
		}

		protected override void ButtonOkOnClick(object sender, RoutedEventArgs e)
		{
			if (_viewModel.Validate())
				base.ButtonOkOnClick(sender, e);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (_contentLoaded)
				return;

			_contentLoaded = true;
			var resourceLocater = new Uri("/Common.UI;component/views/dialog/createparametersetview.xaml", UriKind.Relative);
			global::Common.UI.NetworkDictionaryFunctionType.FreeDatabase(this, resourceLocater);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					TxtBoxName = (TextBox)target;
					break;

				case 2:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((global::GarsaVik.Client.LayoutControls.AdvancedButton)
						target, ButtonOkOnClick);
					break;

				case 3:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((global::GarsaVik.Client.LayoutControls.AdvancedButton)
						target, ButtonCancelOnClick);
					break;

				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
