/*
 * Holds the display settings of a positions table for WPF binding: which columns are shown,
 * whether the panel is expanded, and the visibility of the content and a trailing button. Each
 * setter returns early on an equal value and otherwise stores it and raises PropertyChanged. Only
 * the four column flags are data members, so they alone take part in data contract serialization.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.ComponentModel;

namespace GarsaVik.Client.ViewModel.Trade.Common {
	[DataContract]
	public class PositionsTableViewSettingsVm : IPositionsTableViewSettingsVm, INotifyPropertyChanged {
		/// <summary>
		/// The setters run here. _visibleContent starts as Visible, the enum's default, so
		/// Collapsed is stored. TrailingButtonVisibility already equals Visible, so its setter
		/// returns early and the value stays Visible.
		/// </summary>
		public PositionsTableViewSettingsVm () {
			VisibleContent = Visibility.Collapsed;
			TrailingButtonVisibility = Visibility.Visible;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Without IsRequired, a missing element during deserialization leaves this field at
		/// whatever value it already holds.
		/// </summary>
		[DataMember]
		private bool _isVisibleColumnComment;
		public bool IsVisibleColumnComment {
			get { return _isVisibleColumnComment; }
			set {
				if (_isVisibleColumnComment == value)
					return;
				_isVisibleColumnComment = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// IsRequired makes deserialization fail if this element is absent from the serialized
		/// data.
		/// </summary>
		[DataMember(IsRequired = true)]
		private bool _isPipsColumnVisible = true;
		public bool IsPipsColumnVisible {
			get { return _isPipsColumnVisible; }
			set {
				if (_isPipsColumnVisible == value)
					return;
				_isPipsColumnVisible = value;
				OnPropertyChanged();
			}
		}

		[DataMember(IsRequired = true)]
		private bool _isCommissionColumnVisible = true;
		public bool IsCommissionColumnVisible {
			get { return _isCommissionColumnVisible; }
			set {
				if (_isCommissionColumnVisible == value)
					return;
				_isCommissionColumnVisible = value;
				OnPropertyChanged();
			}
		}

		[DataMember(IsRequired = true)]
		private bool _isOverNightColumnVisible = true;
		public bool IsOverNightColumnVisible {
			get { return _isOverNightColumnVisible; }
			set {
				if (_isOverNightColumnVisible == value)
					return;
				_isOverNightColumnVisible = value;
				OnPropertyChanged();
			}
		}

		private bool _isExpanded = true;
		public bool IsExpanded {
			get { return _isExpanded; }
			set {
				if (_isExpanded == value)
					return;
				_isExpanded = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// These properties raise PropertyChanged, so bindings pick up values set after they bind.
		/// </summary>
		private Visibility _visibleContent;
		public Visibility VisibleContent {
			get { return _visibleContent; }
			set {
				if (_visibleContent == value)
					return;
				_visibleContent = value;
				OnPropertyChanged();
			}
		}

		private Visibility _trailingButtonVisibility;
		public Visibility TrailingButtonVisibility {
			get { return _trailingButtonVisibility; }
			set {
				if (_trailingButtonVisibility == value)
					return;
				_trailingButtonVisibility = value;
				OnPropertyChanged();
			}
		}

		private void OnPropertyChanged([CallerMemberName] string name = "") {
			// Copying the delegate to a local keeps an unsubscribe between the null check and the
			// call from causing a NullReferenceException.
			var handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(name));
		}
	}
}
