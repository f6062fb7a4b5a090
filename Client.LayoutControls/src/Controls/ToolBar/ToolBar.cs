/*
 * Lays children out in a single left-to-right row and, once loaded, fits that row to the available
 * width by collapsing or re-expanding BaseToolBarGroup descendants in ascending Priority order.
 * Each measure pass sizes every child without limits and then adjusts the width estimate by each
 * toggled group's Difference instead of measuring again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.LayoutControls.Controls.ToolBar
{
	public sealed class ToolBar : Panel
	{
		private bool initDone;
		private Size lastKnownSize;
		private IOrderedEnumerable<BaseToolBarGroup> groups;

		public ToolBar()
		{
			Loaded += OnToolBarLoaded;
		}

		public static readonly DependencyProperty IsDynamicGroupsEnabledProperty =
			DependencyProperty.Register("IsDynamicGroupsEnabled", typeof(bool), typeof(ToolBar), new FrameworkPropertyMetadata(false));

		private IEnumerable<BaseToolBarGroup> Groups
		{
			// With dynamic groups off, the sorted sequence is built once and reused, and
			// OnToolBarLoaded rebuilds it.
			get { return IsDynamicGroupsEnabled ? GetGroups() : groups ?? (groups = GetGroups()); }
		}

		private List<BaseToolBarGroup> ExpandedGroups
		{
			get { return Groups.Where(group => !group.IsCollapsed).ToList(); }
		}

		private List<BaseToolBarGroup> CollapsedGroups
		{
			get { return Groups.Where(group => group.IsCollapsed).ToList(); }
		}

		public bool IsDynamicGroupsEnabled
		{
			get { return (bool)GetValue(IsDynamicGroupsEnabledProperty); }
			set { SetValue(IsDynamicGroupsEnabledProperty, value); }
		}

		private IOrderedEnumerable<BaseToolBarGroup> GetGroups()
		{
			return this.FindVisualChildren<BaseToolBarGroup>().OrderBy(group => group.Priority);
		}

		private Size MeasureChildrenOverride(Size availableSize)
		{
			// Height is left unbounded, and each child gets only the width left after the children
			// before it. For example, children 100 and 50 wide and 30 and 40 high give 150 by 40.
			var semiAvailableSize = new Size(availableSize.Width, double.PositiveInfinity);
			var result = new Size(0, 0);
			foreach (UIElement child in Children)
			{
				child.Measure(semiAvailableSize);
				result.Width += child.DesiredSize.Width;
				result.Height = Math.Max(result.Height, child.DesiredSize.Height);
				semiAvailableSize.Width -= child.DesiredSize.Width;
			}

			return result;
		}

		private void OnToolBarLoaded(object sender, RoutedEventArgs e)
		{
			Loaded -= OnToolBarLoaded;

			initDone = true;
			// Measures again with the last known size now that initDone lets groups change.
			// Size.IsEmpty is true only for Size.Empty.
			if (lastKnownSize.IsEmpty)
				return;

			groups = GetGroups();
			InvalidateMeasure();
			Measure(lastKnownSize);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			lastKnownSize = availableSize;

			var desiredSize = MeasureChildrenOverride(new Size(double.PositiveInfinity, double.PositiveInfinity));

			// Before Loaded, the natural size is returned and no group is touched.
			if (!initDone)
				return desiredSize;

			if (desiredSize.Width > availableSize.Width)
			{
				var expandedGroups = ExpandedGroups;
				// Example: desired 500 and available 400. Collapsing a group with Difference 80
				// gives 420, then one with Difference 50 gives 370, and the loop stops.
				while (expandedGroups.Count > 0 && desiredSize.Width > availableSize.Width)
				{
					var group = expandedGroups[0];
					group.IsCollapsed = true;
					group.ApplyTemplate();
					desiredSize.Width -= group.Difference;
					expandedGroups.RemoveAt(0);
				}
			}
			else
			{
				var collapsedGroups = CollapsedGroups;
				while (collapsedGroups.Count > 0 && desiredSize.Width < availableSize.Width)
				{
					// Groups re-expand from the highest Priority down, stopping at the first whose
					// Difference would reach the available width. Example: desired 300, available
					// 400 and Difference 120 gives 420, so that group stays collapsed.
					var group = collapsedGroups[collapsedGroups.Count - 1];
					if (desiredSize.Width + group.Difference >= availableSize.Width)
						break;

					group.IsCollapsed = false;
					group.ApplyTemplate();
					desiredSize.Width += group.Difference;
					collapsedGroups.Remove(group);
				}
			}
			return desiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if (Children.Count == 0)
				return finalSize;

			double x = 0;
			foreach (UIElement child in Children)
			{
				// Children sit side by side at their desired sizes from the left edge, and any
				// width beyond their total stays empty.
				child.Arrange(new Rect(x, 0, child.DesiredSize.Width, child.DesiredSize.Height));
				x += child.DesiredSize.Width;
			}
			return finalSize;
		}
	}
}
