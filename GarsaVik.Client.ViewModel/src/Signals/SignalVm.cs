/*
 * Wraps a signal model for display. It formats the target price with the owning instrument's
 * format and turns the condition and type enums into description text. It also mirrors the model's
 * IsActual flag, inverted, as Completed, which is refreshed on each IsActiveChanged event. The
 * three sealed subclasses only fix which model interface each one accepts.
 */
using System;
using System.ComponentModel;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.Client.Signals;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel.Signals
{
	public abstract class SignalVm : ViewModelBase<ISignal>
	{
		protected SignalVm(ISignal model, InstrumentVm instrumentVm) : base(model)
		{
			InstrumentVm = instrumentVm;
			Model.IsActiveChanged += IsActiveChanged;
			// Runs the handler once so that Completed reflects the model's state at creation, not
			// only after the first change.
			IsActiveChanged(this, EventArgs.Empty);
		}

		public InstrumentVm InstrumentVm { get; private set; }

		private void IsActiveChanged(object sender, EventArgs e)
		{
			Completed = !Model.IsActual;
		}

		private bool _completed;
		public bool Completed
		{
			get { return _completed; }
			set
			{
				if (_completed == value) return;
				_completed = value;
				OnPropertyChanged("Completed");
			}
		}

		public string TargetPrice
		{
			get { return Model.TargetPrice.ToString(InstrumentVm.StringFormat); }
		}

		public string Condition
		{
			get
			{
				return EnumDescriptionConverter.Convert(Model.Condition);
			}
		}

		public string Type
		{
			get
			{
				var type = Model.Type.ToString();
				// Reads the DescriptionAttribute on the enum member named by the current value. A
				// member without one falls back to its bare name.
				var attr = Model.Type.GetType().GetField(type).
					GetCustomAttributes(typeof (DescriptionAttribute), false) as DescriptionAttribute[];
				return attr != null && attr.Length > 0 ? attr[0].Description : type;
			}
		}

		#region Overrides of ViewModelBase

		protected override void OnDispose()
		{
			// Detaches the handler added in the constructor, so the model no longer calls into
			// this disposed view model.
			Model.IsActiveChanged -= IsActiveChanged;
			base.OnDispose();
		}

		#endregion
	}

	public sealed class SignalEmailVm : SignalVm
	{
		internal SignalEmailVm(ISignalEmail model, InstrumentVm instrumentVm) : base(model, instrumentVm)
		{
		}
	}

	public sealed class SignalSmsVm : SignalVm
	{
		internal SignalSmsVm(ISignalSms model, InstrumentVm instrumentVm) : base(model, instrumentVm)
		{
		}
	}

	public sealed class SignalSoundVm : SignalVm
	{
		internal SignalSoundVm(ISignalSound model, InstrumentVm instrumentsVm)
			: base(model, instrumentsVm) { }
	}
}
