/*
 * Pairs a pie slice with its two lines and its label presenter. It reads the label's extents from
 * its Canvas top and its measured or rendered size. Both setters move the label and keep the
 * connector aimed at the label's vertical middle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace GarsaVik.Client.LayoutControls.Controls.Charts.Pie
{
	internal struct PieSliceAndLabel
	{
		public Piece Piece { get; set; }
		public Line LineOut { get; set; }
		public Line LineToLabel { get; set; }
		public ContentPresenter Label { get; set; }

		public double LabelWidth
		{
			get
			{
				return Label.ActualWidth;
			}
		}

		public double LabelWidthWithMargin
		{
			get
			{
				var margin = Label.Margin;
				return LabelWidth + margin.Left + margin.Right;
			}
		}

		public double LabelTopPosition
		{
			get { return Canvas.GetTop(Label); }
		}

		public double LabelBottomPosition
		{
			// DesiredSize is only meaningful after the label has been measured; before that the
			// bottom equals the top.
			get { return Canvas.GetTop(Label) + Label.DesiredSize.Height; }
		}

		/// <summary>
		/// Moves the label and keeps the horizontal line's far end at the label's middle.
		/// </summary>
		public void SetLabelTopPosition(double y)
		{
			Canvas.SetTop(Label, y);
			LineToLabel.Y2 = y + Label.DesiredSize.Height / 2;
		}

		public void SetLabelY(double y)
		{
			Canvas.SetTop(Label, y);
			Line lineToLabel = LineToLabel;
			Size labelSize = Label.DesiredSize;
			// Unlike SetLabelTopPosition, this shifts the whole line through Canvas.Top instead of
			// moving only its end point Y2.
			lineToLabel.SetValue(Canvas.TopProperty, y + labelSize.Height / 2);
		}
	}
}
