/*
 * Abstract base for toolbar groups that can collapse and open a popup. It holds a priority, a
 * collapsed flag that only this assembly can set, with an overridable change hook, and a two-way
 * popup flag. While the popup flag is true, the mouse is captured to the group's subtree.
 * Difference returns the value a derived class stores plus ManualDifference.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaVik.Client.LayoutControls.Controls.ToolBar
{
	public abstract class BaseToolBarGroup : Control
	{
		#region Fields

		public static readonly DependencyProperty PriorityProperty = DependencyProperty.Register("Priority", typeof (int), typeof (BaseToolBarGroup), new PropertyMetadata(0));
		/// <summary>
		/// The change callback forwards to the virtual OnIsCollapsedChanged, which does nothing
		/// here.
		/// </summary>
		internal static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed", typeof (bool), typeof (BaseToolBarGroup), new PropertyMetadata(false, (o, args) => ((BaseToolBarGroup) o).OnIsCollapsedChanged()));
		public static readonly DependencyProperty PopupIsOpenProperty = DependencyProperty.Register("PopupIsOpen", typeof (bool), typeof (BaseToolBarGroup), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,(o,args)=>((BaseToolBarGroup)o).OnPopupIsOpenChanged()));

		private double _difference;

		#endregion

		#region Properties

		public int Priority
		{
			get { return (int) GetValue(PriorityProperty); }
			set { SetValue(PriorityProperty, value); }
		}

		public bool IsCollapsed
		{
			get { return (bool) GetValue(IsCollapsedProperty); }
			internal set { SetValue(IsCollapsedProperty, value); }
		}

		public bool PopupIsOpen
		{
			get { return (bool)GetValue(PopupIsOpenProperty); }
			set { SetValue(PopupIsOpenProperty, value); }
		}

		public double Difference
		{
			get { return _difference + ManualDifference; }
			protected set { _difference = value; }
		}

		public double ManualDifference { get; set; }

		#endregion

		#region Overrides

		protected virtual void OnIsCollapsedChanged()
		{
			
		}

		protected virtual void OnPopupIsOpenChanged()
		{
			// SubTree capture keeps mouse input within this group and its children while open.
			// Capture(null) releases capture from whichever element holds it.
			if (PopupIsOpen)
				Mouse.Capture(this, CaptureMode.SubTree);
			else
				Mouse.Capture(null);
		}

		#endregion

	}
}
