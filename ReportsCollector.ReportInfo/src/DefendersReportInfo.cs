using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using Microsoft.Win32;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Windows firewall state and the antivirus products that Windows Security Center knows.
    /// </summary>
    public class DefendersReportInfo : ReportInfoBase
    {
        private const string FirewallKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\StandardProfile";

        protected override void Collect(List<ReportData> result)
        {
            Add(result, "IsFirewallOn", (Registry.GetValue(FirewallKey, "EnableFirewall", 0) as int? == 1).ToString());
            foreach (ManagementBaseObject o in new ManagementObjectSearcher(@"root\SecurityCenter2", "SELECT displayName, pathToSignedProductExe FROM AntiVirusProduct").Get())
            {
                Add(result, "Antivirus Name", (string)o["displayName"]);
                Add(result, "Antivirus version", FileVersionInfo.GetVersionInfo(Environment.ExpandEnvironmentVariables((string)o["pathToSignedProductExe"])).FileVersion);
            }
        }
    }
}
