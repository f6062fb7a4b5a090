using System;
using System.Collections.Generic;
using System.Management;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Operating system, one line per detail.
    /// </summary>
    public class Diagnostics : ReportInfoBase
    {
        protected override void Collect(List<ReportData> result)
        {
            var os = new ReportData { Name = "OS", Value = new List<string> { Environment.OSVersion.VersionString } };
            result.Add(os);
            foreach (ManagementBaseObject o in new ManagementObjectSearcher("SELECT Caption, Version, OSArchitecture FROM Win32_OperatingSystem").Get())
            {
                os.Value[0] += "\r\n" + o["Caption"] + "\r\n" + o["Version"] + "\r\n" + o["OSArchitecture"];
            }
        }
    }
}
