using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Common.UI.Windows.Views
{
	internal sealed class ClosePositionsOptionsView : BaseWindowView, IComponentConnector
	{
		private bool _contentLoaded;

		public ClosePositionsOptionsView(object viewModel) : base(viewModel)
		{
			InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (_contentLoaded)
				return;

			_contentLoaded = true;
			var resourceLocater = new Uri("/Common.UI;component/views/dialog/market/closepositionsoptionsview.xaml", UriKind.Relative);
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
					global::Common.UI.FileSiteFunctionType.FreeDatabase((global::GarsaVik.Client.LayoutControls.AdvancedButton)
						target, ButtonOkOnClick);
					break;

				case 2:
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
