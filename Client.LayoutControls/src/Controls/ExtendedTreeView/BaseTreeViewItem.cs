/*
 * Abstract tree item that adds bindable row-state, icon and secondary-button properties, and
 * tracks its own parent item and depth. Whenever its children change through Items or ItemsSource,
 * HandleParentChild links the added children to this item as TreeParent and unlinks the removed
 * ones. It then renumbers Level for the whole subtree below it. On selection, the item walks up
 * through TreeParent and expands each ancestor, unless DisableExpandParents is set. The template
 * part named RowElement is captured in OnApplyTemplate.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;

namespace GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView
{
	public abstract class BaseTreeViewItem : TreeViewItem
	{
		#region public DependencyProperties

		public static readonly DependencyProperty IsRowMouseOverProperty =
			DependencyProperty.Register("IsRowMouseOver", typeof(bool), typeof(BaseTreeViewItem),
				new PropertyMetadata(false));

		/// <summary>
		/// Depth in the tree: a root keeps the default 0, and each child gets its parent's Level +
		/// 1 from SetLevel.
		/// </summary>
		public static readonly DependencyProperty LevelProperty =
			DependencyProperty.Register("Level", typeof(int), typeof(BaseTreeViewItem),
				new PropertyMetadata(0));

		public static readonly DependencyProperty IconProperty =
			DependencyProperty.Register("Icon", typeof(IconType), typeof(BaseTreeViewItem),
				new PropertyMetadata(IconType.Any));

		public static readonly DependencyProperty IsFolderProperty =
			DependencyProperty.Register("IsFolder", typeof(bool), typeof(BaseTreeViewItem),
				new PropertyMetadata(false));

		public static readonly DependencyProperty IsSecondaryIconVisibleProperty =
			DependencyProperty.Register("IsSecondaryIconVisible", typeof(bool), typeof(BaseTreeViewItem),
				new PropertyMetadata(false));

		public static readonly DependencyProperty IsSecondaryIconActiveProperty =
			DependencyProperty.Register("IsSecondaryIconActive", typeof(bool), typeof(BaseTreeViewItem),
				new PropertyMetadata(false));

		public static readonly DependencyProperty IsPausedIconActiveProperty =
			DependencyProperty.Register("IsPausedIconActive", typeof(bool), typeof(BaseTreeViewItem),
				new PropertyMetadata(false));

		public static readonly DependencyProperty IsSecondaryButtonEnabledProperty =
			DependencyProperty.Register("IsSecondaryButtonEnabled", typeof(bool), typeof(BaseTreeViewItem),
				new PropertyMetadata(false));

		public static readonly DependencyProperty SecondaryButtonCommandProperty =
			DependencyProperty.Register("SecondaryButtonCommand", typeof(ICommand), typeof(BaseTreeViewItem),
				new PropertyMetadata(null));

		public static readonly DependencyProperty SecondaryButtonCommandParameterProperty =
			DependencyProperty.Register("SecondaryButtonCommandParameter", typeof(object), typeof(BaseTreeViewItem),
				new PropertyMetadata(null));

		#endregion

		#region properties

		/// <summary>
		/// Set only by the parent's HandleParentChild, so a root item, or one never added through
		/// Items or ItemsSource, keeps null.
		/// </summary>
		internal BaseTreeViewItem TreeParent { get; private set; }
		/// <summary>
		/// When true, UpdateIsExpanded returns at once, so selecting this item leaves its ancestors
		/// collapsed.
		/// </summary>
		internal bool DisableExpandParents { get; set; }

		public bool IsRowMouseOver
		{
			get { return (bool) GetValue(IsRowMouseOverProperty); }
			set { SetValue(IsRowMouseOverProperty, value); }
		}

		public int Level
		{
			get { return (int) GetValue(LevelProperty); }
			set { SetValue(LevelProperty, value); }
		}

		public IconType Icon
		{
			get { return (IconType) GetValue(IconProperty); }
			set { SetValue(IconProperty, value); }
		}

		public bool IsFolder
		{
			get { return (bool) GetValue(IsFolderProperty); }
			set { SetValue(IsFolderProperty, value); }
		}

		public bool IsSecondaryIconVisible
		{
			get { return (bool) GetValue(IsSecondaryIconVisibleProperty); }
			set { SetValue(IsSecondaryIconVisibleProperty, value); }
		}

		public bool IsSecondaryIconActive
		{
			get { return (bool) GetValue(IsSecondaryIconActiveProperty); }
			set { SetValue(IsSecondaryIconActiveProperty, value); }
		}

		public bool IsPausedIconActive
		{
			get { return (bool) GetValue(IsPausedIconActiveProperty); }
			set { SetValue(IsPausedIconActiveProperty, value); }
		}

		public bool IsSecondaryButtonEnabled
		{
			get { return (bool) GetValue(IsSecondaryButtonEnabledProperty); }
			set { SetValue(IsSecondaryButtonEnabledProperty, value); }
		}

		public ICommand SecondaryButtonCommand
		{
			get { return (ICommand) GetValue(SecondaryButtonCommandProperty); }
			set { SetValue(SecondaryButtonCommandProperty, value); }
		}

		public object SecondaryButtonCommandParameter
		{
			get { return GetValue(SecondaryButtonCommandParameterProperty); }
			set { SetValue(SecondaryButtonCommandParameterProperty, value); }
		}

		/// <summary>
		/// Stays null until the template is applied, and also when the template has no
		/// FrameworkElement named RowElement.
		/// </summary>
		public FrameworkElement RowElement { get; private set; }

		#endregion

		protected BaseTreeViewItem()
		{}

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// get row element
			RowElement = GetTemplateChild("RowElement") as FrameworkElement;
		}

		protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);

			// OldItems or NewItems can be null, for example on a Reset; HandleParentChild skips a
			// null side.
			HandleParentChild(e.OldItems, e.NewItems);
		}

		protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
		{
			base.OnItemsSourceChanged(oldValue, newValue);

			HandleParentChild(oldValue, newValue);
		}

		/// <summary>
		/// Each child must be a BaseTreeViewItem, because the foreach casts every entry and a child
		/// of any other type throws InvalidCastException.
		/// </summary>
		private void HandleParentChild(System.Collections.IEnumerable oldItems, System.Collections.IEnumerable newItems)
		{
			if (oldItems != null)
			{
				foreach (BaseTreeViewItem item in oldItems)
				{
					// The link is cleared only if it still points here, so an item already
					// re-added under another parent keeps its new TreeParent.
					if (item.TreeParent == this)
					{
						item.TreeParent = null;
					}
				}
			}

			if (newItems != null)
			{
				foreach (BaseTreeViewItem item in newItems)
				{
					item.TreeParent = this;
				}
			}

			// All descendants are renumbered, not only the new ones. Example: with this item at
			// Level 2, its children become 3 and its grandchildren 4.
			SetLevel(this, Level + 1);
		}

		/// <summary>
		/// Recurses depth-first through Items, giving each generation one more level than the one
		/// above it.
		/// </summary>
		private static void SetLevel(BaseTreeViewItem treeItem, int level)
		{
			foreach (var item in treeItem.Items)
			{
				var treeViewItem = (BaseTreeViewItem) item;

				treeViewItem.Level = level;

				SetLevel(treeViewItem, level + 1);
			}
		}

		internal void UpdateIsExpanded()
		{
			if (DisableExpandParents)
				return;

			// Starts at this item, but the loop advances before its first SetValue, so only the
			// ancestors are expanded. Example: an item three levels below a root expands its
			// parent, its grandparent and the root.
			BaseTreeViewItem parent = this;

			while ((parent = parent.TreeParent) != null)
			{
				parent.SetValue(IsExpandedProperty, true);
			}
		}

		protected override void OnSelected(RoutedEventArgs e)
		{
			base.OnSelected(e);

			// The check makes sure that only an item which is itself selected expands its
			// ancestors.
			if (IsSelected)
			{
				UpdateIsExpanded();
			}
		}

		/// <summary>
		/// The later members are aliases that share the values of earlier ones; for example, Expert
		/// and Strategies both equal Strategy. As a result, comparing or switching on Icon cannot
		/// tell an alias from its base member.
		/// </summary>
		public enum IconType
		{
			Any,
			SubAny,
			Indicator,
			System,
			Strategy,
			StrategyPlacedOnChart,
			StrategyActive,
			Browse,
			Success,
			Unknown = Any,
			Empty = Any,
			Application = Any,
			Script = System,
			Expert = Strategy,
			Strategies = Strategy,
			SubRedInnerFull = StrategyActive,
			SubRedInnerFault = StrategyPlacedOnChart
		}
	}
}
