/*
 * Bar visual that looks up the default style keyed to its own type, with a fixed width of 5 and
 * centred horizontally.
 */
using DevExpress.Xpf.Charts;
namespace GarsaVik.Client.LayoutControls.Models
{
    public class ProfitabilityBar2DModelControl : PredefinedBar2DModelControl
    {
        public ProfitabilityBar2DModelControl()
        {
            this.DefaultStyleKey = typeof(ProfitabilityBar2DModelControl);
            this.Width = 5;
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        }
    }
}
