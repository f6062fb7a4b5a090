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
	internal sealed class DebugView : BaseWindowView, IComponentConnector
	{
		private bool _contentLoaded;

		public DebugView(object viewModel) : base(viewModel)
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
			var resourceLocater = new Uri("/Common.UI;component/views/dialog/debugview.xaml", UriKind.Relative);
			global::Common.UI.NetworkDictionaryFunctionType.FreeDatabase(this, resourceLocater);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			int num = connectionId;
			if (num == 1)
				global::Common.UI.FileSiteFunctionType.FreeDatabase((global::GarsaVik.Client.LayoutControls.AdvancedButton)
					target, ButtonCancelOnClick);
			else
				this._contentLoaded = true;
		}
	}
}
