using System.Windows;
using DevExpress.Xpf.Charts;

namespace GarsaVik.Client.LayoutControls.Models
{
	/// <summary>
	/// Visual for one profitability bar: a fixed width of 5, centred in its slot.
	/// </summary>
	public class ProfitabilityBar2DModelControl : PredefinedBar2DModelControl
	{
		public ProfitabilityBar2DModelControl()
		{
			DefaultStyleKey = typeof(ProfitabilityBar2DModelControl);
			Width = 5;
			HorizontalAlignment = HorizontalAlignment.Center;
		}
	}

	/// <summary>
	/// Bar model whose bars never overlap, sit behind the axes and draw negative values flipped.
	/// </summary>
	public class ProfitabilityBar2DModel : Bar2DModel
	{
		public override string ModelName
		{
			get { return "Profitability bar 2D model"; }
		}

		protected override bool ActualOverlapBars
		{
			get { return false; }
		}

		protected override bool ActualInFrontOfAxes
		{
			// Specifies whether or not bars are drawn in front of the chart
			// axes. 
			get { return false; }
		}

		protected override bool ActualFlipNegativeBars
		{
			// Specifies whether negative bars are drawn below the zero level, 
			// which is a normal behavior, or are shifted upward while remaining 
			// negative. 
			get { return true; }
		}

		/// <summary>
		/// Both factory overrides must return this type, or clones and copies fall back to another
		/// model.
		/// </summary>
		protected override Bar2DModel CreateObjectForClone()
		{
			return new ProfitabilityBar2DModel();
		}

		protected override ModelControl CreateModelControl()
		{
			return new ProfitabilityBar2DModelControl();
		}

		protected override ChartDependencyObject CreateObject()
		{
			return new ProfitabilityBar2DModel();
		}
	}
}
