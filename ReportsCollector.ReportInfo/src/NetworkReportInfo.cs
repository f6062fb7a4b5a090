using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Client time and the IPv4 settings of the first working network adapter.
    /// </summary>
    public class NetworkReportInfo : ReportInfoBase
    {
        protected override void Collect(List<ReportData> result)
        {
            Add(result, "Client Time", DateTime.Now.ToString(CultureInfo.InvariantCulture));
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.OperationalStatus != OperationalStatus.Up || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                var properties = adapter.GetIPProperties();
                var address = properties.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                if (address == null) continue;
                Add(result, "Client IP", address.Address.ToString());
                Add(result, "Network mask", address.IPv4Mask.ToString());
                Add(result, "Default gateway", string.Join(", ", properties.GatewayAddresses.Select(g => g.Address.ToString())));
                return;
            }
        }
    }
}
