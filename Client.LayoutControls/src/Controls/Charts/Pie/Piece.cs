/*
 * Holds a slice's fill brush and its label content as a plain mutable pair; both stay null until
 * they are set.
 */
using System.Windows;
using System.Windows.Media;

namespace GarsaVik.Client.LayoutControls.Controls.Charts.Pie
{
	internal sealed class LabelData
	{
		private SolidColorBrush m_Color;
		private object m_Label;

		public LabelData ()
		{
		}

		public SolidColorBrush Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
			}
		}

		public object Label
		{
			get
			{
				return m_Label;
			}
			set
			{
				m_Label = value;
			}
		}
	}
}
