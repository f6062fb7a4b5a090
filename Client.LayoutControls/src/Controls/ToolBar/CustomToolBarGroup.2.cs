/*
 * Toolbar group whose template provides expanded and collapsed parts. On each measure it sizes
 * both at unlimited space and stores the width gap as Difference, then lays out normally.
 * OnApplyTemplate must have found both parts before the first measure, because MeasureOverride
 * uses them directly. A mouse press landing on the group itself, not a child, closes the popup.
 */
using System.Windows;
using System.Windows.Input;

namespace GarsaVik.Client.LayoutControls.Controls.ToolBar
{
	public sealed class CustomToolBarGroup : BaseToolBarGroup
	{
		#region Fields

		public static readonly DependencyProperty ExpandedContentProperty = DependencyProperty.Register("ExpandedContent", typeof (UIElement), typeof (CustomToolBarGroup), new PropertyMetadata(null));
		public static readonly DependencyProperty CollapsedContentProperty = DependencyProperty.Register("CollapsedContent", typeof (UIElement), typeof (CustomToolBarGroup), new PropertyMetadata(null));
		public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent", typeof(UIElement), typeof(CustomToolBarGroup), new PropertyMetadata(null));


			private UIElement _expandedContent;
			private UIElement _collapsedContent;

		#endregion

		#region Properties

		public UIElement ExpandedContent
		{
			get { return (UIElement) GetValue(ExpandedContentProperty); }
			set { SetValue(ExpandedContentProperty, value); }
		}

		public UIElement CollapsedContent
		{
			get { return (UIElement) GetValue(CollapsedContentProperty); }
			set { SetValue(CollapsedContentProperty, value); }
		}

		public UIElement PopupContent
		{
			get { return (UIElement)GetValue(PopupContentProperty); }
			set { SetValue(PopupContentProperty, value); }
		}
		#endregion

		#region Overrides

		protected override Size MeasureOverride(Size constraint)
		{
			var infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
			_expandedContent.Measure(infinite);
			_collapsedContent.Measure(infinite);

			// For example, an expanded width of 180 and a collapsed width of 40 store 140, and
			// Difference then returns 140 plus ManualDifference.
			Difference = _expandedContent.DesiredSize.Width - _collapsedContent.DesiredSize.Width;

			return base.MeasureOverride(constraint);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// These template parts are distinct from the ExpandedContent and CollapsedContent
			// properties. A missing part gives null here.
			_expandedContent = (UIElement) GetTemplateChild("PART_ExpandedContent");
			_collapsedContent = (UIElement)GetTemplateChild("PART_CollapsedContent");
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// Only presses whose original source is the group itself close the popup. Presses on
			// child elements leave it open.
			if (e.OriginalSource == e.Source)
				PopupIsOpen = false;
		}

		#endregion
	}
}
