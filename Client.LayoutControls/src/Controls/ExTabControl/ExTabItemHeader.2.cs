/*
 * Tab header control whose IsChecked value drives two visual state groups, picking the checked
 * state from the orientation of the parent ExStackPanel. The same orientation decides whether the
 * open and close animations act on Width or Height. One DoubleAnimation field is shared between
 * both animations until its Completed handler clears it. Static helpers search a clicked element's
 * visual parents for the close-button or drag part names. The header must sit directly in an
 * ExStackPanel, because Panel casts Parent and SetCheckedState reads its orientation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl
{
	[TemplatePart(Name = TPMainContainer, Type = typeof(FrameworkElement))]
	[TemplateVisualState(Name = "Checked", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "Unchecked", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "BaseState", GroupName = "CheckedStates")]
	[TemplateVisualState(Name = "CheckedHorizontal", GroupName = "CheckedStates")]
	[TemplateVisualState(Name = "CheckedVertical", GroupName = "CheckedStates")]
	[ContentProperty("Content")]
	public class ExTabItemHeader : ContentControl
	{
		#region Fields

		private const string TPMainContainer = "PART_MainContainer";
		/// <summary>
		/// Names handed to VerifyDragElement's visual-parent search.
		/// </summary>
		private static readonly string[] PartDragDecoratorName = { "Dragger", "DraggerLeft" };
		public static string PartCloseButtonName = "PART_CloseButton";
		public static readonly DependencyProperty IsCheckedProperty;
		public static readonly DependencyProperty BackgroundSelectedProperty;
		public static readonly DependencyProperty IsProgrammingTabProperty;
		private DoubleAnimation _animation;

		#endregion

		#region Properties

		#region Panel

		private ExStackPanel Panel
		{
			// A direct cast of the logical parent: it gives null while detached and throws if the
			// parent is another element type.
			get { return (ExStackPanel)Parent; }
		}

		#endregion

		#region MainContainer

		internal FrameworkElement MainContainer { get; private set; }

		#endregion

		#region IsChecked

		public bool IsChecked
		{
			get { return (bool)GetValue(IsCheckedProperty); }
			set { SetValue(IsCheckedProperty, value); }
		}

		#endregion

		#region BackgroundSelected
		public Brush BackgroundSelected
		{
			get { return (Brush)GetValue(BackgroundSelectedProperty); }
			set { SetValue(BackgroundSelectedProperty, value); }
		}
		#endregion

		#region IsProgrammingTab
		public bool IsProgrammingTab
		{
			get { return (bool)GetValue(IsProgrammingTabProperty); }
			set { SetValue(IsProgrammingTabProperty, value); }
		}
		#endregion


		public Button PartCloseButton { get; private set; }
		#endregion

		#region Constructors

		static ExTabItemHeader()
		{
			// AffectsMeasure and AffectsArrange make layout run again whenever the checked state
			// flips.
			IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(ExTabItemHeader),
				new FrameworkPropertyMetadata(false,FrameworkPropertyMetadataOptions.AffectsMeasure|FrameworkPropertyMetadataOptions.AffectsArrange,IsCheckedPropertyChangedCallback));


			BackgroundSelectedProperty = DependencyProperty.Register("BackgroundSelected", typeof(Brush), typeof(ExTabItemHeader), new PropertyMetadata(null));

			IsProgrammingTabProperty = DependencyProperty.Register("IsProgrammingTab", typeof(bool), typeof(ExTabItemHeader), new PropertyMetadata(false));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(ExTabItemHeader),
				new FrameworkPropertyMetadata(typeof(ExTabItemHeader)));
		}

		/// <summary>
		/// A source that is not a FrameworkElement reaches the parent search as null.
		/// </summary>
		internal static bool VerifyCloseButton(object source)
		{
			return ExVisualTreeHelper.CanFindVisualParent(source as FrameworkElement, PartCloseButtonName);

		}

		internal static bool VerifyDragElement(object source)
		{
			return ExVisualTreeHelper.CanFindVisualParent(source as FrameworkElement, PartDragDecoratorName);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Measures at infinite size and arranges first so that ActualWidth and ActualHeight hold
		/// the natural size used as the animation target.
		/// </summary>
		internal void RunOpenAnimation()
		{
			var horizontal = Panel.Orientation == Orientation.Horizontal;
			Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			Arrange(new Rect(0, 0,DesiredSize.Width, DesiredSize.Height));
			// An animation still pending is reused as is, with its old From and To. A new one runs
			// from 0 to the measured width or height over 0.3 s.
			if (_animation == null)
			{
				_animation = new DoubleAnimation(0, horizontal ? ActualWidth : ActualHeight, new Duration(TimeSpan.FromSeconds(0.3)));
				_animation.EasingFunction = new CubicEase() { EasingMode = EasingMode.EaseOut };
				_animation.Completed += AnimationOnCompleted;
			}

			var prop = horizontal ? WidthProperty : HeightProperty;
			// The animated value overrides Width or Height until AnimationOnCompleted removes the
			// animation.
			BeginAnimation(prop, _animation);
		}

		/// <summary>
		/// When no animation is pending, builds one that shrinks the header from its current
		/// rendered width (horizontal panel) or height to 0 over 0.3 s.
		/// </summary>
		internal void RunCloseAnimation()
		{
			var horizontal = Panel.Orientation == Orientation.Horizontal;
			if (_animation == null)
			{
				_animation = new DoubleAnimation(horizontal ? ActualWidth : ActualHeight, 0, new Duration(TimeSpan.FromSeconds(0.3)));
				_animation.EasingFunction = new CubicEase() { EasingMode = EasingMode.EaseOut };
				_animation.Completed += AnimationOnCompleted;
			}

			var prop = horizontal ? WidthProperty : HeightProperty;
			BeginAnimation(prop, _animation);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The main container part is required, and a template without it fails with
			// TemplatePartException.
			MainContainer = GetTemplateChild(TPMainContainer) as FrameworkElement;
			if (MainContainer == null)
				throw new TemplatePartException(TPMainContainer, this);

			// Applies the current checked state without transitions, so the freshly templated
			// header shows it at once.
			SetCheckedState(IsChecked, false);

			// Direct cast: a missing part gives null, but a part of another type throws.
			PartCloseButton = (Button)Template.FindName(PartCloseButtonName, this);
		}

		private void OnIsCheckedChanged(object oldValue, object newValue)
		{
			// Without a parent panel the state is applied later by OnApplyTemplate.
			if (Panel == null) return;

			SetCheckedState((bool)newValue);

			// A newly checked header asks its ancestors to scroll its whole render area into view.
			if (IsChecked)
				BringIntoView(new Rect(RenderSize));
		}

		/// <summary>
		/// SelectionStates gets Checked or Unchecked. CheckedStates gets CheckedHorizontal or
		/// CheckedVertical when checked, chosen by panel orientation, and BaseState otherwise.
		/// </summary>
		private void SetCheckedState(bool flag, bool useTransitions = true)
		{
			var horizontal = Panel.Orientation == Orientation.Horizontal;
			VisualStateManager.GoToState(this, flag ? "Checked" : "Unchecked", useTransitions);
			VisualStateManager.GoToState(this,
				 flag ? horizontal ? "CheckedHorizontal" : "CheckedVertical" : "BaseState", useTransitions);
		}

		/// <summary>
		/// Removes both the Width and Height animations so the properties fall back to their
		/// non-animated values. It then drops the animation object, so the next open or close
		/// builds a fresh one from current sizes.
		/// </summary>
		private void AnimationOnCompleted(object sender, System.EventArgs e)
		{
			BeginAnimation(WidthProperty, null);
			BeginAnimation(HeightProperty, null);
			_animation.Completed -= AnimationOnCompleted;
			_animation = null;
		}

		/// <summary>
		/// Static callback that forwards the change to the instance handler.
		/// </summary>
		private static void IsCheckedPropertyChangedCallback(DependencyObject obj,
																DependencyPropertyChangedEventArgs e)
		{
			var dp = (ExTabItemHeader)obj;
			dp.OnIsCheckedChanged(e.OldValue, e.NewValue);
		}
		#endregion
	}
}
