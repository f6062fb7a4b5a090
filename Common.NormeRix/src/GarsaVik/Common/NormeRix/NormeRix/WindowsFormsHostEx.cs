using System.Windows.Forms.Integration;

namespace GarsaVik.Common.NormeRix.NormeRix
{
    /// <summary>
    /// The Windows Forms host that the chart view places its chart control in.
    /// </summary>
    public class WindowsFormsHostEx : WindowsFormsHost
    {
    }
}
