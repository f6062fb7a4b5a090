/*
 * Exposes a text line, its visibility and a progress value for binding, and notifies subscribers
 * through OnPropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.UI
{
	internal sealed class DebugViewModel : INotifyPropertyChanged
	{
		private string topText;

		private double progressValue;

		public string TopText
		{
			get
			{
				return topText;
			}
			set
			{
				if (TemplateProviderClientScope.FreeDatabase(value, topText))
				{
					return;
				}
				topText = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21219));
				// A second notice with a different key follows the TopText change, because
				// IsTopTextVisible is computed from TopText and has no setter to raise its own.
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21234));
			}
		}

		public double ProgressValue
		{
			get
			{
				return progressValue;
			}
			set
			{
				// Unlike TopText there is no equality check, so every assignment notifies, even
				// one that repeats the same value.
				progressValue = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21168));
			}
		}

		public bool IsTopTextVisible
		{
			get
			{
				return !WindowStackFunctionType.FreeDatabase(TopText);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// The handler is copied to a local first, so a subscriber removed between the null
			// check and the call cannot leave a null delegate to invoke.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				StreamTokenClientScope.FreeDatabase(propertyChanged, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
			}
		}
	}
}
