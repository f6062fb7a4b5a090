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
	internal sealed class ProgressWithTextView : BaseWindowView, IComponentConnector
	{
		private bool _contentLoaded;

		public ProgressWithTextView(object viewModel) : base(viewModel)
		{
			InitializeComponent();
		}

		private void ProgressBarWithText_OnFinished(object sender, RoutedEventArgs e)
		{
			CloseWindow();
		}

		private void OkButtonOnClick(object sender, RoutedEventArgs e)
		{
			CloseWindow();
		}

		private void CloseWindow()
		{
			try
			{
				Close(true);
			}
			catch (WindowNotFoundException)
			{
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (_contentLoaded)
				return;

			_contentLoaded = true;
			var resourceLocater = new Uri("/Common.UI;component/views/dialog/progresswithtextview.xaml", UriKind.Relative);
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
					((ProgressBar)target).Finished += ProgressBarWithText_OnFinished;
					break;

				case 2:
					global::Common.UI.FileSiteFunctionType.FreeDatabase((AdvancedButton)target, OkButtonOnClick);
					break;

				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
