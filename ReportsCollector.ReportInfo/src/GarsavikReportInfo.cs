using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// The terminal beside this program: whether it runs, its version and install date, and the
    /// computer's device type.
    /// </summary>
    public class GarsavikReportInfo : ReportInfoBase
    {
        private const string ExeName = "garsaVikMarketplace";

        protected override void Collect(List<ReportData> result)
        {
            Add(result, "garsaVik Marketplace works", (Process.GetProcessesByName(ExeName).Length > 0).ToString());
            var exePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ExeName + ".exe");
            Add(result, "Client version", FileVersionInfo.GetVersionInfo(exePath).FileVersion);
            Add(result, "Date install garsaVik Marketplace", File.GetCreationTime(exePath).ToString(CultureInfo.InvariantCulture));
            foreach (ManagementBaseObject o in new ManagementObjectSearcher("SELECT PCSystemType FROM Win32_ComputerSystem").Get())
            {
                Add(result, "Device type", o["PCSystemType"].ToString());
            }
        }
    }
}
