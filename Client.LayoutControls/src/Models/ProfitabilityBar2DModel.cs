/*
 * Defines a DevExpress 2D bar model whose bars never overlap, are drawn behind the axes and have
 * negative bars flipped; its name comes from a resource string.
 */
using DevExpress.Xpf.Charts;

namespace GarsaVik.Client.LayoutControls.Models
{
  public  class ProfitabilityBar2DModel : Bar2DModel
    {
        public ProfitabilityBar2DModel()
        {
        }

        public override string ModelName
        {
            get
            {
                return Resources.Profitability_ModelName;
            }
        }

        protected override bool ActualOverlapBars
        {
            get
            {
                return false;
            }
        }

        protected override bool ActualInFrontOfAxes
        {
            get
            {
                return false;
            }
        }

        protected override bool ActualFlipNegativeBars
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Both factory overrides return fresh instances of this type, so copies keep the fixed bar
        /// settings above, and each bar's visual is a ProfitabilityBar2DModelControl.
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
