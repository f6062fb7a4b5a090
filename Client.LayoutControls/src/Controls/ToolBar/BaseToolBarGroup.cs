/*
 * Abstract base for toolbar groups. It holds a Priority, an IsCollapsed flag that only this
 * assembly can set, and a PopupIsOpen flag that binds two-way by default. Opening the popup
 * captures the mouse to the group's subtree and closing it releases the capture. Difference
 * reports the width that subclasses store plus a manually added ManualDifference.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.LayoutControls.Controls.ToolBar
{
    public abstract class BaseToolBarGroup : Control
    {
        #region Dependency properties

        public static readonly DependencyProperty PriorityProperty = DependencyProperty.Register("Priority", typeof(int),
            typeof(BaseToolBarGroup),
            new PropertyMetadata(0));

        internal static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed", typeof(bool),
            typeof(BaseToolBarGroup),
            new PropertyMetadata(false, (o, args) => ((BaseToolBarGroup) o).OnIsCollapsedChanged()));

        public static readonly DependencyProperty PopupIsOpenProperty = DependencyProperty.Register("PopupIsOpen", typeof(bool),
            typeof(BaseToolBarGroup),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, args) => ((BaseToolBarGroup)o).OnPopupIsOpenChanged()));

        #endregion

        protected BaseToolBarGroup()
        {
        }

        public int Priority
        {
            get { return (int)GetValue(PriorityProperty); }
            set { SetValue(PriorityProperty, value); }
        }

        public bool IsCollapsed
        {
            get { return (bool)GetValue(IsCollapsedProperty); }
            internal set { SetValue(IsCollapsedProperty, value); }
        }

        public bool PopupIsOpen
        {
            get { return (bool)GetValue(PopupIsOpenProperty); }
            set { SetValue(PopupIsOpenProperty, value); }
        }

        private double _difference;
        /// <summary>
        /// Adds ManualDifference to the stored value on every read; for example, a stored 120 plus
        /// a manual 10 reads as 130. Only subclasses can set the stored part.
        /// </summary>
        public double Difference
        {
            get { return _difference + this.ManualDifference; }
            protected set { _difference = value; }
        }
        private double _manualDifference;
        public double ManualDifference
        {
            get { return _manualDifference; }
            set { _manualDifference = value; }
        }

        /// <summary>
        /// Empty hook, run by the IsCollapsed property callback, for subclasses to react to
        /// collapsing.
        /// </summary>
        protected virtual void OnIsCollapsedChanged()
        {
            
        }

        protected virtual void OnPopupIsOpenChanged()
        {
            if (PopupIsOpen)
            {
                // SubTree capture sends mouse input to this group and its descendants while the
                // popup is open, including presses outside the group. Capture(null) in the other
                // branch releases whatever element holds the capture.
                bool x = Mouse.Capture(this, CaptureMode.SubTree);
            }
            else
            {
                bool x = Mouse.Capture(null);
            }
        }
    }
}
