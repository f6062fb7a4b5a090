/*
 * Animates an items presenter open and shut by driving its Height between zero and its measured
 * content height whenever IsExpanded changes. One DoubleAnimation serves both directions, and its
 * Duration is copied from AnimationDuration at construction and again on each change. The
 * presenter starts collapsed and is hidden again only after a collapse finishes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GarsaVik.Client.LayoutControls.Controls.ExtendedItemsPresenter
{
	public class ExtendedItemsPresenter : ItemsPresenter
	{
		private readonly DoubleAnimation animation;

		public ExtendedItemsPresenter()
		{
			// FillBehavior.Stop drops the animated value when the animation ends, so the height
			// that remains is the local Height set in Collapse or Expand.
			animation = new DoubleAnimation { FillBehavior = FillBehavior.Stop };
			Visibility = Visibility.Collapsed;
			ShowAnimation();
			animation.Completed += AnimationOnCompleted;
		}

		public static readonly DependencyProperty AnimationDurationProperty =
			DependencyProperty.Register("AnimationDuration",
			typeof(TimeSpan),
			typeof(ExtendedItemsPresenter),
			new PropertyMetadata(TimeSpan.FromSeconds(0.2), AnimationDurationPropertyChangedCallback));

		public TimeSpan AnimationDuration
		{
			get { return (TimeSpan) GetValue(AnimationDurationProperty); }
			set { SetValue(AnimationDurationProperty, value); }
		}

		public static readonly DependencyProperty IsExpandedProperty =
			DependencyProperty.Register(
			"IsExpanded",
			typeof(bool), 
			typeof(ExtendedItemsPresenter), 
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, IsExpandedPropertyChangedCallback));

		public bool IsExpanded
		{
			get { return (bool)GetValue(IsExpandedProperty); }
			set { SetValue(IsExpandedProperty, value); }
		}

		private void Collapse()
		{
			Height = 0;
			// Setting Height only takes effect at the next layout pass, so ActualHeight here still
			// holds the height on screen and the animation starts from there.
			AnimateTo(ActualHeight, 0);
		}

		private void Expand()
		{
			Visibility = Visibility.Visible;
			Height = double.NaN;
			// NaN returns Height to automatic sizing, and measuring against the current width and
			// MaxHeight gives the target height. For example, content needing 120 with MaxHeight
			// 80 animates from 0 to 80.
			Measure(new Size(ActualWidth, MaxHeight));
			AnimateTo(0, DesiredSize.Height);
		}

		private void AnimateTo(double from, double to)
		{
			animation.From = from;
			animation.To = to;
			BeginAnimation(HeightProperty, animation);
		}

		private void ShowAnimation()
		{
			animation.Duration = new Duration(AnimationDuration);
		}

		private void ProcessExpanded()
		{
			if (IsExpanded)
				Expand();
			else
				Collapse();
		}

		private void AnimationOnCompleted(object sender, EventArgs eventArgs)
		{
			// After an expansion the presenter stays visible; only a finished collapse hides it.
			if (!IsExpanded)
				Visibility = Visibility.Collapsed;
		}

		private static void AnimationDurationPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var extendedItemsPresenter = (ExtendedItemsPresenter)obj;
			extendedItemsPresenter.ShowAnimation();
		}

		private static void IsExpandedPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var extendedItemsPresenter = (ExtendedItemsPresenter)obj;
			extendedItemsPresenter.ProcessExpanded();
		}
	}
}
