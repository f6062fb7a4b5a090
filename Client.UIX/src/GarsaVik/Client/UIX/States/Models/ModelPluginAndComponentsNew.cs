/*
 * Builds and runs a WPF workspace layout with a centre pane, left, right and bottom docking panes,
 * and toolbars, placed in a five-column, three-row grid with splitters. It also offers a menu for
 * docking plugin tool views into those panes. Everything is built lazily on the first read of
 * Control: the menu tree comes from the workspace's view factories, then the view model, child
 * controls and grid are created, and pane sizes are taken from persisted values. Pane collapse
 * events resize grid tracks and toggle menu items, and finished splitter drags copy the current
 * sizes into DataMember fields. Docking state is shared through MenuTree.Tag, IsEnabled and
 * IsVisible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Controls.ExtendedGrid;
using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GridUnitType = System.Windows.GridUnitType;
using RelativeSourceMode = System.Windows.Data.RelativeSourceMode;

using GarsaVik.Client.UIX.States.Views;
using GarsaVik.Client.UIX.ResourcesLocalization;
using Common.UI;
using Client.Contracts;
using Client.UIX;
using NLog;


namespace GarsaVik.Client.UIX.States.Models
{
	/// <summary>
	/// The pane view states, toolbar states and GridLengthInfo sizes are DataMember fields. The
	/// control, menus, command and splitters are not, and are recreated when Control is first read.
	/// </summary>
	[DataContract]
	internal sealed class ModelPluginAndComponentsNew : ViewStateBase<ViewModelPluginAndComponentsNew>
	{
		#region Constants

		/// <summary>
		/// Pixel height for the bottom row. It is the row's minimum height when expanded, and its
		/// initial height when no bottom size has been saved.
		/// </summary>
		private const int DefaultBottomHeight = 160;

		#endregion // Constants

		#region Fields

		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Built once by the Control getter; a non-null value means the whole layout already
		/// exists.
		/// </summary>
		private PluginAndComponentsControlNew _control;
		/// <summary>
		/// Toolbar states last passed to ToolBarViewStates; the setter uses this list to remove
		/// them from ChildViewList before adding the new ones.
		/// </summary>
		[DataMember]
		private IEnumerable<IViewState> _toolBars;
		[DataMember]
		private IViewState _centreViewState;
		[DataMember]
		private IViewState _topViewState;
		[DataMember]
		private IViewState _bottomViewState;
		[DataMember]
		private IViewState _leftViewState;
		[DataMember]
		private IViewState _rightViewState;
		/// <summary>
		/// Saved track sizes; null means nothing was saved and defaults apply. SaveSizes updates
		/// the side sizes only while that pane is expanded, so a collapsed minimum never replaces
		/// the expanded size.
		/// </summary>
		[DataMember]
		private GridLengthInfo? _centerControlSizeWidth;
		[DataMember]
		private GridLengthInfo? _centerControlSizeHeight;
		[DataMember]
		private GridLengthInfo? _leftControlSize;
		[DataMember]
		private GridLengthInfo? _rightControlSize;
		[DataMember]
		private GridLengthInfo? _bottomControlSize;
		/// <summary>
		/// Single-root tree from BuildMenus; null until Control is first read, which ResetToolMenu
		/// checks for.
		/// </summary>
		private IEnumerable<MenuTree> _menus;
		private ICommand _menuItemCommand;

		/// <summary>
		/// Side panes cast to ICollapsible by InitializePanes so SaveSizes can test IsCollapsed;
		/// null when a pane state is not ICollapsible.
		/// </summary>
		private ICollapsible _leftView;
		private ICollapsible _rightView;
		private ICollapsible _bottomView;

		/// <summary>
		/// Splitters placed in grid columns 1 and 3 and row 1; the collapse handlers hide and show
		/// them.
		/// </summary>
		private ExtendedGridSplitter _gsLeft;
		private ExtendedGridSplitter _gsRight;
		private ExtendedGridSplitter _gsBottom;
		private RatioNumberConverter _ratioConverter;

		/// <summary>
		/// MEF imports, filled by composition and first used once Control is read.
		/// </summary>
		[Import]
		private IUserInterface UserInterface { get; set; }
		[Import]
		private IWorkspaceManagement WorkspaceManagement { get; set; }
		[Import]
		private IMefHost MefHost { get; set; }
		[Import]
		private IMenuTabItemFactory MenuTabItemFactory { get; set; }

		#endregion // Fields

		#region Constructors

		// ReSharper disable NotNullMemberIsNotInitialized
		public ModelPluginAndComponentsNew(string viewModelName)
			: base(viewModelName)
		{
		}
		// ReSharper restore NotNullMemberIsNotInitialized

		#endregion // Constructors

		#region Private methods

		private static IEnumerable<MenuTree> BuildMenus(IWorkspaceManagement domainContext, string viewModelName, IEnumerable<IViewState> toolBars, ICommand menuItemCommand, IMenuTabItemFactory menuFactory)
		{
			// The name selects the workspace's view factories, so an empty name cannot produce a
			// menu.
			if (string.IsNullOrEmpty(viewModelName))
				throw new InvalidOperationException(MemoryTreeTreeNodeEditor.FreeDatabase(6436));

			// Factories registered for this view model; one top menu item is built for each
			// factory that passes IsMenuViewState.
			var toolStates = domainContext.GetWorkspaceViewFactories(viewModelName);

			// Top and ToolBar positions get no menu entry; DockToolView relies on this when a Top view
			// has no menu.
			var toolbarViewStates = toolStates.Where(IsMenuViewState);

			var topMenus = new ObservableCollection<MenuTree>();

			foreach (IViewFactory state in toolbarViewStates)
			{
				// FindOpenedView searches the open child view tree for a view of this factory's
				// type, and leaves in modelTab the last ModelTab it visited.
				ModelTab modelTab = null;
				bool isChecked = FindOpenedView(toolBars, state.GetTypeOfView, ref modelTab);

				// When nothing matched, modelTab may still hold an unrelated tab passed during the
				// search, so it is cleared so that Tag is null for a closed tool.
				if (!isChecked)
				{
					modelTab = null;
				}

				// The sub-items come from MenuTabItemFactory.FreeComponent, with OnCloseMenuItem
				// wired as their close command.
				ObservableCollection<MenuTree> subMenus = menuFactory.FreeComponent(state.ValidDockPosition, isChecked, modelTab, menuItemCommand,
                                                                                  new TypedCommand<MenuTree>(OnCloseMenuItem, null), isChecked);


				// Tag holds the ModelTab that contains the open view, or null. OnMenuItemSelected
				// and OnCloseMenuItem branch on it.
				var topMenu = new MenuTree
				{
					Children = subMenus,
					Command = menuItemCommand,
					Header = state.Caption,
					Tag = modelTab,
					Image = MemoryTreeTreeNodeEditor.FreeDatabase(6445),
					IsChecked = isChecked
				};

				// The item passes itself as the command parameter, so OnMenuItemSelected receives
				// this MenuTree.
				topMenu.CommandParameter = topMenu;

				// Each sub-item's Tag points back to its top menu; the command handlers climb to
				// the tool's entry through it.
				foreach (MenuTree menuItem in topMenu.Children)
				{
					menuItem.Tag = topMenu;
				}

				topMenus.Add(topMenu);
			}

            // Everything sits under a single root item; UpdateMenuVisibility, ResetToolMenu and
            // DockToolView always read ElementAt(0).
            return new ObservableCollection<MenuTree>
            {
                new MenuTree
                {
                    Children = topMenus,
                    ToolTip = ResourcesLocalization.Resources.ModelPluginAndComponentsNew_PluginsAndComponents,
                }
            };
		}

		/// <summary>
		/// Depth-first search that matches the exact runtime type, so subclasses of viewType do not
		/// match. Along the way modelTab takes every ModelTab visited in traversal order, so on
		/// success it holds the last one seen before the match.
		/// </summary>
		private static bool FindOpenedView(IEnumerable<IViewState> viewStates, Type viewType, ref ModelTab modelTab)
		{
			// A null child list ends this branch without a match.
			if (viewStates == null)
			{
				return false;
			}

			foreach (IViewState view in viewStates)
			{
				if (view != null)
				{
					if (view is ModelTab)
					{
						modelTab = (ModelTab) view;
					}

					if (view.GetType() == viewType)
					{
						return true;
					}

					// The recursion shares the same ref, so a tab found deeper replaces one found
					// higher up.
					if (FindOpenedView(view.ChildViews, viewType, ref modelTab))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// menuItem is a dock-position sub-item; its Tag leads to the tool's top menu, whose Tag
		/// tells whether the tool is open.
		/// </summary>
		private void OnMenuItemSelected(MenuTree menuItem)
		{
			ViewDockPosition dockPosition;
			System.Windows.Controls.Dock childrenAlignment;

			// The sub-item header is turned into a dock position and a child alignment by
			// MenuTabItemFactory.FreeDatabase.
			MenuTabItemFactory.FreeDatabase(menuItem.Header, out dockPosition, out childrenAlignment);

			var topMenu = menuItem.Tag as MenuTree;
			if (topMenu != null)
			{
				var tab = topMenu.Tag as ModelTab;
				// No containing tab: a new view state is created from the factory named by the top
				// menu header.
				if (tab == null)
				{
					// For Bottom, Left and Right, the view is wrapped in a ModelTabItem and both
					// are shown through MefHost before they join the pane. For Top, the view goes
					// straight into the centre with no wrapper. Any other dock position places
					// nothing.
					IViewState state = WorkspaceManagement.FindWorkspaceViewFactory(Name, topMenu.Header).CreateViewState();

					switch (dockPosition)
					{
						case ViewDockPosition.Bottom:
							var bottomPane = new ModelTabItem(childrenAlignment);
							bottomPane.Add(state);

							MefHost.ShowResource(state);
							MefHost.ShowResource(bottomPane);

							BottomViewState.Add(bottomPane);

							// Tag now refers to the pane that holds the view. If that pane is a
							// ModelTab, the next selection takes the else branch and moves the
							// view instead of creating another one.
							topMenu.Tag = BottomViewState;

							break;
						case ViewDockPosition.Left:
							var leftPane = new ModelTabItem(childrenAlignment);
							leftPane.Add(state);

							MefHost.ShowResource(state);
							MefHost.ShowResource(leftPane);

							LeftViewState.Add(leftPane);

							topMenu.Tag = LeftViewState;

							break;
						case ViewDockPosition.Right:
							var rightPane = new ModelTabItem(childrenAlignment);
							rightPane.Add(state);

							MefHost.ShowResource(state);
							MefHost.ShowResource(rightPane);

							RightViewState.Add(rightPane);

							topMenu.Tag = RightViewState;
							break;
						case ViewDockPosition.Top:
							CentreViewState.Add(state);

							topMenu.Tag = CentreViewState;
							break;
					}
				}
				else
				{
					// The open view is found by its Name equal to the menu header. It is removed
					// from its current tab and added to the target pane. If no child matches,
					// nothing moves.
					IViewState state = tab.ChildViews.FirstOrDefault(v => v.Name == topMenu.Header);
					if (state != null)
					{
						tab.Remove(state);

						switch (dockPosition)
						{
							case ViewDockPosition.Bottom:
								BottomViewState.Add(state);

								topMenu.Tag = BottomViewState;

								break;
							case ViewDockPosition.Left:
								LeftViewState.Add(state);

								topMenu.Tag = LeftViewState;

								break;
							case ViewDockPosition.Right:
								RightViewState.Add(state);

								topMenu.Tag = RightViewState;
								break;
							case ViewDockPosition.Top:
								CentreViewState.Add(state);

								topMenu.Tag = CentreViewState;
								break;
						}
					}
				}
				// The top menu's last child is made visible because the tool is now docked;
				// ResetToolMenu hides it again.
				topMenu.IsChecked = true;

				// установить видимым последнее меню
				topMenu.Children.ElementAt(topMenu.Children.Count() - 1).IsVisible = true;
			}

			// A disabled sub-item marks the tool's current dock position; UpdateMenuVisibility and
			// ResetToolMenu look for it.
			menuItem.IsEnabled = false;
		}

		/// <summary>
		/// Replaces the view model's toolbar controls with those of toolBars. It does nothing
		/// before the view model exists, so the Control getter calls it again once the model is
		/// built.
		/// </summary>
		private void UpdateToolBars(IEnumerable<IViewState> toolBars)
		{
			if (ViewModel == null)
			{
				return;
			}

			ViewModel.ToolBars.Clear();

			foreach (IViewState toolBar in toolBars)
			{
				ViewModel.ToolBars.Add(toolBar.Control);
			}
		}

		/// <summary>
		/// Marks every tool docked at dockPosition: its sub-item with that position's caption is
		/// disabled. For each such tool the last child's visibility is set to isVisible. For
		/// example, collapsing the left pane hides that item for every tool docked left.
		/// </summary>
		private static void UpdateMenuVisibility(IEnumerable<MenuTree> menus, ViewDockPosition dockPosition,
                                             IMenuTabItemFactory viewResolver, bool isVisible)
		{
			// The caption must equal the headers FreeComponent gave the sub-items, or no item is
			// found.
			string dockPositionName = viewResolver.GetSendCaption(dockPosition);

			foreach (MenuTree topMenu in menus.ElementAt(0).Children)
			{
				foreach (MenuTree subItem in topMenu.Children)
				{
					if (subItem.Header == dockPositionName)
					{
                        if (!subItem.IsEnabled)
                        {
                            topMenu.Children.ElementAt(topMenu.Children.Count() - 1).IsVisible = isVisible;
                            // The break only stops scanning this tool's sub-items; the next tool
                            // is still checked.
                            break;
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Column 0 holds the left pane. Collapsed, it is fixed at MinimizedWidth and cannot be
		/// resized. Expanded, it gets MinTabsWidth as its minimum and the saved width if one
		/// exists, otherwise it keeps its current width.
		/// </summary>
		private void UpdateLeftColumn(bool isCollapsed)
		{
			bool isResizeable = false;

			if (isCollapsed)
			{
				ViewModel.GridColumns[0].IsEnableResize = false;
				ViewModel.GridColumns[0].MinWidth = GarsaVikParameters.Common.WorkspaceTabs.MinimizedWidth;
				ViewModel.GridColumns[0].Width = new GridLength(GarsaVikParameters.Common.WorkspaceTabs.MinimizedWidth);
			}
			else
			{
				isResizeable = true;

				ViewModel.GridColumns[0].IsEnableResize = true;
				ViewModel.GridColumns[0].MinWidth = GarsaVikParameters.Common.WorkspaceTabs.MinTabsWidth;

				if (_leftControlSize != null)
				{
					ViewModel.GridColumns[0].Width = (GridLength) _leftControlSize;
					// The log format text comes from MemoryTreeTreeNodeEditor.FreeDatabase.
					logger.Info(string.Format(MemoryTreeTreeNodeEditor.FreeDatabase(6456), _leftControlSize.Value));
				}
			}

			// isResizeable doubles as the menu visibility flag: true only when the pane is
			// expanded.
			UpdateMenuVisibility(_menus, ViewDockPosition.Left, MenuTabItemFactory, isResizeable);
		}

		/// <summary>
		/// Same as UpdateLeftColumn, for column 4, the right pane.
		/// </summary>
		private void UpdateRightColumn(bool isCollapsed)
		{
			bool isResizeable = false;

			if (isCollapsed)
			{
				ViewModel.GridColumns[4].IsEnableResize = false;
				ViewModel.GridColumns[4].MinWidth = GarsaVikParameters.Common.WorkspaceTabs.MinimizedWidth;
				ViewModel.GridColumns[4].Width = new GridLength(GarsaVikParameters.Common.WorkspaceTabs.MinimizedWidth);
			}
			else
			{
				isResizeable = true;

				ViewModel.GridColumns[4].IsEnableResize = true;
				ViewModel.GridColumns[4].MinWidth = GarsaVikParameters.Common.WorkspaceTabs.MinTabsWidth;

				if (_rightControlSize != null)
				{
					ViewModel.GridColumns[4].Width = (GridLength) _rightControlSize;
					logger.Info(string.Format(MemoryTreeTreeNodeEditor.FreeDatabase(6557), _rightControlSize.Value));
				}
			}

			UpdateMenuVisibility(_menus, ViewDockPosition.Right, MenuTabItemFactory, isResizeable);
		}

		/// <summary>
		/// Row 2 holds the bottom pane, and modelTab must not be null because its title is set in
		/// both branches. When the selected item's first view is a SolutionManager, a collapsed
		/// pane hides the tab title, sets AllocateStore and uses the manager's UpdateDevice as the
		/// row height. Otherwise it uses MinimizedHeight.
		/// </summary>
		private void UpdateBottomRow(bool isCollapsed, ModelTab modelTab, SolutionManager controlViewState)
		{
			var isResizeable = false;

			if (isCollapsed)
			{
				modelTab.ViewModelTab.TitleIsVisible = (controlViewState == null);
				if (controlViewState != null)
				{
					controlViewState.AllocateStore = true;
				}

				ViewModel.GridRows[2].IsEnableResize = false;
				ViewModel.GridRows[2].MinHeight = GarsaVikParameters.Common.WorkspaceTabs.MinimizedHeight;
				ViewModel.GridRows[2].Height = new GridLength((controlViewState != null) ? controlViewState.UpdateDevice : GarsaVikParameters.Common.WorkspaceTabs.MinimizedHeight);
			}
			else
			{
				isResizeable = true;

				modelTab.ViewModelTab.TitleIsVisible = true;
				if (controlViewState != null)
				{
					controlViewState.AllocateStore = false;
				}

				ViewModel.GridRows[2].IsEnableResize = true;
				// When expanded, the height is the saved one, or TabsHeightPixelDefault if nothing
				// was saved.
				ViewModel.GridRows[2].MinHeight = DefaultBottomHeight;

				if (_bottomControlSize != null)
				{
					logger.Info(string.Format(MemoryTreeTreeNodeEditor.FreeDatabase(6660), _bottomControlSize.Value));
					ViewModel.GridRows[2].Height = (GridLength) _bottomControlSize;
				}
				else
				{
					ViewModel.GridRows[2].Height = GarsaVikParameters.Common.WorkspaceTabs.TabsHeightPixelDefault;
				}
			}

			UpdateMenuVisibility(_menus, ViewDockPosition.Bottom, MenuTabItemFactory, isResizeable);
		}

		/// <summary>
		/// Created on first use and shared by both the MaxWidth and MaxHeight bindings.
		/// </summary>
		private RatioNumberConverter RatioConverter
		{
			get { return _ratioConverter ?? (_ratioConverter = new RatioNumberConverter()); }
		}

		/// <summary>
		/// Builds a binding whose path is a fixed prefix from FreeDatabase joined with val. It
		/// reads from the definition itself and passes through RatioConverter, so the limit follows
		/// a property of that same column or row.
		/// </summary>
		private Binding CreateRatioBinding(string val)
		{
			Binding b = new Binding(); // создать новый биндинг

            b.Path = new PropertyPath(MemoryTreeTreeNodeEditor.FreeDatabase(6765) + val); // задать ему в качестве пути - логический путь
			b.RelativeSource = new RelativeSource(RelativeSourceMode.Self); // путь является относительным и взят с контрола на котором устанавливается привязка
			b.Converter = RatioConverter; // подключаем конвертер

			return b; // возвращаем полученый биндинг
		}

		/// <summary>
		/// Only the two side columns get this bound maximum; the centre column has none.
		/// </summary>
		private void BindMaxWidth(ColumnDefinition columnDefinition)
		{
			var contentInColumn = BindingOperations.SetBinding(columnDefinition, ColumnDefinition.MaxWidthProperty, CreateRatioBinding(MemoryTreeTreeNodeEditor.FreeDatabase(6780)));
		}

		private void BindMaxHeight(RowDefinition rowDefinition)
		{
			var contentInRow = BindingOperations.SetBinding(rowDefinition, RowDefinition.MaxHeightProperty, CreateRatioBinding(MemoryTreeTreeNodeEditor.FreeDatabase(6803)));
		}

		/// <summary>
		/// Fixes the track indexes used everywhere else. Columns: 0 left, 1 splitter, 2 centre
		/// (star), 3 splitter, 4 right. Rows: 0 centre (star), 1 splitter, 2 bottom. It must run
		/// before InitializePanes, which indexes these collections.
		/// </summary>
		private void InitializeGrid()
		{
			ExtendedColumnDefinition columnFixedLeft = new ExtendedColumnDefinition
			{
				MinWidth = GarsaVikParameters.Common.WorkspaceTabs.MinTabsWidth,
				Width = GarsaVikParameters.Common.WorkspaceTabs.TabsWidthPixelLeft
			};

			ExtendedColumnDefinition columnFixedRight = new ExtendedColumnDefinition
			{
				MinWidth = GarsaVikParameters.Common.WorkspaceTabs.MinTabsWidth,
				Width = GarsaVikParameters.Common.WorkspaceTabs.TabsWidthPixelRight
			};

			BindMaxWidth(columnFixedLeft);
			BindMaxWidth(columnFixedRight);

			ViewModel.GridColumns = new ObservableCollection<ExtendedColumnDefinition>
			{
				columnFixedLeft,
				new ExtendedColumnDefinition {IsResizeArea = true, Width = new GridLength(1)},
				new ExtendedColumnDefinition {Width = new GridLength(1, GridUnitType.Star), MinWidth = GarsaVikParameters.Common.WorkspaceTabs.MinCenterWidth},
				new ExtendedColumnDefinition {IsResizeArea = true, Width = new GridLength(1)},
				columnFixedRight
			};

			ExtendedRowDefinition rowFixed = new ExtendedRowDefinition
			{
				MinHeight = GarsaVikParameters.Common.WorkspaceTabs.MinTabsHeight,
				Height = GarsaVikParameters.Common.WorkspaceTabs.TabsHeightPixel
			};

			BindMaxHeight(rowFixed);

			ViewModel.GridRows = new ObservableCollection<ExtendedRowDefinition>
			{
				new ExtendedRowDefinition {Height = new GridLength(1, GridUnitType.Star), MinHeight = GarsaVikParameters.Common.WorkspaceTabs.MinTabsHeight},
				new ExtendedRowDefinition {IsResizeArea = true, Height = new GridLength(1)},
				rowFixed
			};
		}

		/// <summary>
		/// Restores the saved centre size or falls back to one star, then subscribes to each
		/// collapsible pane and applies its current collapsed state at once. This needs both the
		/// grid and _menus to exist.
		/// </summary>
		private void InitializePanes()
		{
			SolutionManager bottomControlViewState = null;

			// первоначально установка размеров центрального тэбконтрола
			if (_centerControlSizeWidth != null)
			{
				ViewModel.GridColumns[2].Width = (GridLength) _centerControlSizeWidth;
			}
			else
			{
				ViewModel.GridColumns[2].Width = new GridLength(1, GridUnitType.Star);
			}

			if (_centerControlSizeHeight != null)
			{
				ViewModel.GridRows[0].Height = (GridLength) _centerControlSizeHeight;
			}
			else
			{
				ViewModel.GridRows[0].Height = new GridLength(1, GridUnitType.Star);
			}

			// Control builds the layout only once per instance, so each handler is attached once.
			_leftView = LeftViewState as ICollapsible;
			if (_leftView != null)
			{
				_leftView.CollapsedChanged += OnLeftViewStateChanged;
				UpdateLeftColumn(_leftView.IsCollapsed);
			}

			_rightView = RightViewState as ICollapsible;
			if (_rightView != null)
			{
				_rightView.CollapsedChanged += OnRightViewStateChanged;
				UpdateRightColumn(_rightView.IsCollapsed);
			}

			_bottomView = BottomViewState as ICollapsible;
			if (_bottomView != null)
			{
				_bottomView.CollapsedChanged += OnBottomViewStateChanged;

				bottomControlViewState = null;
				var modelTab = _bottomView as ModelTab;
				if (modelTab != null)
				{
					// Only the selected tab item's first child is inspected; an empty tab leaves
					// bottomControlViewState null and the title visible.
					if (modelTab.ChildViews.Any())
					{
						var modelTabItem = modelTab.GetChild(modelTab.SelectedViewIndex) as ModelTabItem;
						if (modelTabItem != null)
						{
							bottomControlViewState = modelTabItem.ChildViews.First() as SolutionManager;
						}
					}

					modelTab.ViewModelTab.TitleIsVisible = (bottomControlViewState == null);
				}

				UpdateBottomRow(_bottomView.IsCollapsed, modelTab, bottomControlViewState);
			}
		}

		/// <summary>
		/// Assigns grid cells to the pane controls and splitters, and collects them into the view
		/// model's children. The bottom pane and its splitter span all five columns. ViewModel and
		/// all four pane states must already be set.
		/// </summary>
		private void InitializeChildren()
		{
			if (ViewModel == null)
			{
				return;
			}

			_gsLeft = new ExtendedGridSplitter();
			_gsRight = new ExtendedGridSplitter();
			_gsBottom = new ExtendedGridSplitter { ResizeDirection = Orientation.Vertical };

			_gsLeft.SetColumn(1);
			_gsRight.SetColumn(3);
			_gsBottom.SetRow(1);
			_gsBottom.SetColumnSpan(5);
			CentreViewState.Control.SetColumn(2);
			RightViewState.Control.SetColumn(4);
			BottomViewState.Control.SetRow(2);
			BottomViewState.Control.SetColumnSpan(5);

			ViewModel.ChildrenElements = new ObservableCollection<FrameworkElement>
			{
				BottomViewState.Control,
				LeftViewState.Control,
				RightViewState.Control,
				CentreViewState.Control,
				_gsLeft,
				_gsRight,
				_gsBottom
			};

			// Only the three splitters raise ResizeCompleted, and each finished drag saves the
			// current sizes.
			var gridSplitters = ViewModel.ChildrenElements.Where(t => t as ExtendedGridSplitter != null).ToArray();
			foreach (var item in gridSplitters)
			{
				var tmp = (ExtendedGridSplitter) item;
				tmp.ResizeCompleted += OnResizeCompleted;
			}
		}

		private void OnResizeCompleted(object sender, EventArgs e)
		{
			SaveSizes();
		}

		/// <summary>
		/// Copies current track sizes into the DataMember fields. For example, with the left column
		/// expanded at 250 px, _leftControlSize becomes 250. If the column is later collapsed and
		/// another splitter is dragged, 250 is kept, so expanding restores it.
		/// </summary>
		private void SaveSizes()
		{
			// запомнить рамзер центральной части
			_centerControlSizeWidth = new GridLengthInfo(ViewModel.GridColumns[2].Width);
			_centerControlSizeHeight = new GridLengthInfo(ViewModel.GridRows[0].Height);

			if (_leftView != null)
			{
				if (!_leftView.IsCollapsed)
				{
					_leftControlSize = new GridLengthInfo(ViewModel.GridColumns[0].Width);
				}
			}

			if (_rightView != null)
			{
				if (!_rightView.IsCollapsed)
				{
					_rightControlSize = new GridLengthInfo(ViewModel.GridColumns[4].Width);
				}
			}

			if (_bottomView != null)
			{
				if (!_bottomView.IsCollapsed)
				{
					_bottomControlSize = new GridLengthInfo(ViewModel.GridRows[2].Height);
				}
			}
		}

		/// <summary>
		/// Keeps ChildViewList in step with a pane field: the old state is removed and the new one
		/// added. Setting the same instance again moves it to the end of the list.
		/// </summary>
		private static void ReplaceViewState(ICollection<IViewState> viewStates, ref IViewState field, IViewState value)
		{
			if (field != null)
			{
				viewStates.Remove(field);
			}

			field = value;
			viewStates.Add(field);
		}

		#endregion // Private methods

		#region Public properties

		/// <summary>
		/// Pane setters swap the state inside ChildViewList. Only TopViewState has a public getter.
		/// </summary>
		public IViewState TopViewState
		{
			get { return _topViewState; }
			set { ReplaceViewState(ChildViewList, ref _topViewState, value); }
		}

		public IViewState BottomViewState
		{
			private get { return _bottomViewState; }
			set { ReplaceViewState(ChildViewList, ref _bottomViewState, value); }
		}

		public IViewState LeftViewState
		{
			private get { return _leftViewState; }
			set { ReplaceViewState(ChildViewList, ref _leftViewState, value); }
		}

		public IViewState RightViewState
		{
			private get { return _rightViewState; }
			set { ReplaceViewState(ChildViewList, ref _rightViewState, value); }
		}

		public IViewState CentreViewState
		{
			private get { return _centreViewState; }
			set { ReplaceViewState(ChildViewList, ref _centreViewState, value); }
		}

		/// <summary>
		/// Removes the previous toolbars through base.Remove, because this class's Remove override
		/// throws. It does this only for toolbars still listed, then copies the new value to an
		/// array so it is enumerated once.
		/// </summary>
		public IEnumerable<IViewState> ToolBarViewStates
		{
			set
			{
				if (_toolBars != null)
				{
					foreach (IViewState toolBar in _toolBars)
					{
						if (ChildViewList.Contains(toolBar))
						{
							base.Remove(toolBar);
						}
					}
				}

				_toolBars = value;

                var toolBarsList = _toolBars as IViewState[] ?? _toolBars.ToArray();

				UpdateToolBars(toolBarsList);

				foreach (IViewState toolBar in toolBarsList)
				{
					base.Add(toolBar);
				}
			}
		}

		#endregion // Public properties

		#region Control loading and unloading

		/// <summary>
		/// Order matters. The menus are built from ChildViews to mark open tools.
		/// InitializeChildren needs the view model, InitializeGrid must precede InitializePanes,
		/// and InitializePanes uses the menus when updating visibility.
		/// </summary>
		public override System.Windows.FrameworkElement Control
		{
			get
			{
				if (_control != null)
				{
					return _control;
				}

                _menuItemCommand = new TypedCommand<MenuTree>(OnMenuItemSelected, null);

				_menus = BuildMenus(WorkspaceManagement, Name, ChildViews, _menuItemCommand, MenuTabItemFactory);

				ViewModel = new ViewModelPluginAndComponentsNew
				{
					Menus = _menus
				};

				UpdateToolBars(_toolBars);

				InitializeChildren();

				_control = new PluginAndComponentsControlNew { DataContext = ViewModel };

				InitializeGrid();

				InitializePanes();

				// First build with no saved bottom size: the bottom row is DefaultBottomHeight,
				// and that value is stored so SaveSizes and later loads start from it.
				if (_bottomControlSize == null)
				{
					ViewModel.GridRows[2].Height = new GridLength(DefaultBottomHeight);
					ViewModel.GridRows[2].MinHeight = DefaultBottomHeight;
					_bottomControlSize = new GridLengthInfo(new GridLength(DefaultBottomHeight));
				}

				return _control;
			}
		}

		/// <summary>
		/// Children are placed only through the panel properties and ToolBarViewStates.
		/// </summary>
		public override void Add(IViewState viewState)
		{
			// The pane properties and ToolBarViewStates use base.Add and base.Remove, which bypass
			// these overrides.
			throw new NotSupportedException();
		}

		public override void Remove(IViewState viewState)
		{
			throw new NotSupportedException();
		}

		#endregion // Control loading and unloading

		/// <summary>
		/// Undoes the docked marking for the tool whose menu header equals viewState.Name. The last
		/// item is hidden, the entry is unchecked, the disabled position item is re-enabled and Tag
		/// is cleared. It does nothing before the menus exist or when no entry matches.
		/// </summary>
		internal void ResetToolMenu(IViewState viewState)
		{
			if (_menus == null) return;

			var topMenu = _menus.ElementAt(0).Children.FirstOrDefault(v => v.Header == viewState.Name);
			if (topMenu == null) return;

			topMenu.Children.ElementAt(topMenu.Children.Count() - 1).IsVisible = false;
			topMenu.IsChecked = false;
			foreach (MenuTree menuItem in topMenu.Children)
			{
				if (!menuItem.IsEnabled)
				{
					menuItem.IsEnabled = true;
					topMenu.Tag = null;
				}
			}
		}

		/// <summary>
		/// Programmatic counterpart of OnMenuItemSelected. It needs Control to have been read,
		/// because _menus is used directly. A tool with no menu entry is placed only for Top, into
		/// the centre pane; otherwise it is ignored.
		/// </summary>
		internal void DockToolView(IViewState viewState, ViewDockPosition dockPosition)
		{
			var topMenu = _menus.ElementAt(0).Children.FirstOrDefault(v => v.Header == viewState.Name);
			if (topMenu == null)
			{
				// ViewDockPosition.Top - нету пункта меню
				if (dockPosition == ViewDockPosition.Top)
				{
					CentreViewState.Add(viewState);
				}
				return;
			}

			topMenu.IsChecked = true;

			switch (dockPosition)
			{
				case ViewDockPosition.Bottom:
					BottomViewState.Add(viewState);
					topMenu.Tag = BottomViewState;
					break;
				case ViewDockPosition.Left:
					LeftViewState.Add(viewState);
					topMenu.Tag = LeftViewState;
					break;
				case ViewDockPosition.Right:
					RightViewState.Add(viewState);
					topMenu.Tag = RightViewState;
					break;
				case ViewDockPosition.Top:
					CentreViewState.Add(viewState);
					topMenu.Tag = CentreViewState;
					break;
			}

			// Disabling the sub-item with this position's caption records where the tool is
			// docked. UpdateMenuVisibility and ResetToolMenu rely on that.
			var dockName = MenuTabItemFactory.GetSendCaption(dockPosition);
			foreach (MenuTree subMenu in topMenu.Children)
			{
				if (subMenu.Header == dockName)
				{
					subMenu.IsEnabled = false;
				}
			}
		}

		/// <summary>
		/// Top and ToolBar factories get no menu entry; every other dock position does.
		/// </summary>
		private static bool IsMenuViewState(IViewFactory viewStateInfo)
		{
			return viewStateInfo.ValidDockPosition != ViewDockPosition.Top && viewStateInfo.ValidDockPosition != ViewDockPosition.ToolBar;
		}

        /// <summary>
        /// Collapses the tool's containing pane, but only when the top menu's Tag is a ModelTab. A
        /// null Tag (tool closed) or any other pane type does nothing.
        /// </summary>
        private static void OnCloseMenuItem(MenuTree menuItem)
		{
			var topMenu = menuItem.Tag as MenuTree;
			if (topMenu != null)
			{
				var tab = topMenu.Tag as ModelTab;
				if (tab != null)
				{
					tab.SetIsCollapsed(true);
				}
			}
		}

		/// <summary>
		/// The splitter is hidden while the pane is collapsed, so a minimized column cannot be
		/// dragged.
		/// </summary>
		private void OnLeftViewStateChanged(object sender, CollapsedChangedEventArgs e)
		{
			UpdateLeftColumn(e.IsCollapsed);
			_gsLeft.IsVisible = !e.IsCollapsed;
		}

		private void OnRightViewStateChanged(object sender, CollapsedChangedEventArgs e)
		{
			UpdateRightColumn(e.IsCollapsed);
			_gsRight.IsVisible = !e.IsCollapsed;
		}

		private void OnBottomViewStateChanged(object sender, CollapsedChangedEventArgs e)
		{
			// The sender must be a ModelTab whose ChildViews is an IList; the item at
			// SelectedViewIndex supplies the first child view.
			var modelTab = (ModelTab) sender;
			var childViews = (IList<IViewState>) modelTab.ChildViews;

			// An empty tab gives a null state, so UpdateBottomRow uses MinimizedHeight and shows
			// the title. A non-SolutionManager first child is treated the same way.
			var state = childViews.Count > 0
				            ? childViews[modelTab.SelectedViewIndex].ChildViews.First() as SolutionManager
				            : null;

			UpdateBottomRow(e.IsCollapsed, modelTab, state);

			_gsBottom.IsVisible = !e.IsCollapsed;
		}
	}
}
