/*
 * Builds plain-text system reports, one method per area, from WMI queries and WinForms screen
 * data. Each Get*Info method collects lines into a list, putting a numbered header before each
 * device. FormatSection then upper-cases the title and joins the lines, each passed through
 * FormatLine. Queries, scopes, labels and property names all come from numbered FreeDatabase
 * lookups. The methods share no state and can be called in any order. GetPrinterDrivers returns a
 * lazily projected sequence instead of a formatted section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Client.Infrastructure;

namespace GarsaVik.Client.Infrastructure
{
    public static class Diagnostics
    {
        private const string NewLine = "\r\n";
        private const string Separator = " - ";

        /// <summary>
        /// Adds a header and five labelled properties for each object the query returns. With no
        /// results, the section holds only its title.
        /// </summary>
        public static string GetProcessorInfo()
        {
            var sb = new List<string>();
            // Incremented after each use, so devices are numbered 0, 1, 2 in result order.
            int deviceIndex = 0;
            var searcher = new ManagementObjectSearcher(ContextLoaderTreeNodeEditor.FreeDatabase(755));
            foreach (ManagementBaseObject o in searcher.Get())
            {
                sb.Add(FormatDeviceHeader(deviceIndex++));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(814), o[ContextLoaderTreeNodeEditor.FreeDatabase(317)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(827), o[ContextLoaderTreeNodeEditor.FreeDatabase(856)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(881), o[ContextLoaderTreeNodeEditor.FreeDatabase(912)]));
                // The property is unboxed straight to UInt16. A null value throws
                // NullReferenceException and any other boxed type throws InvalidCastException.
                // Only then is it mapped by GetArchitectureName.
                sb.Add(EmulatorSettingsTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(939), GetArchitectureName((UInt16)o[ContextLoaderTreeNodeEditor.FreeDatabase(968)])));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(993), o[ContextLoaderTreeNodeEditor.FreeDatabase(1022)]));
            }
            return FormatSection(ContextLoaderTreeNodeEditor.FreeDatabase(1047), sb);
        }

        /// <summary>
        /// Lists screens first, then WMI results, in one section. Each part restarts numbering at
        /// 0, so two screens and two results give headers 0, 1, 0, 1.
        /// </summary>
        public static string GetMonitorInfo()
        {
            var sb = new List<string>();
            Screen[] screens = Screen.AllScreens;
            int deviceIndex = 0;
            foreach (Screen screen in screens)
            {
                sb.Add(FormatDeviceHeader(deviceIndex++));
                // Bounds is in pixels and includes any taskbar area. The line is label, width, a
                // second label, then height.
                sb.Add(ContextLoaderTreeNodeEditor.FreeDatabase(1068) + screen.Bounds.Width + ContextLoaderTreeNodeEditor.FreeDatabase(1083) + screen.Bounds.Height);
            }

            {
                // The two-argument constructor takes a scope and then a query. The same scope
                // string is used by the video, memory and OS reports.
                var searcher = new ManagementObjectSearcher(ContextLoaderTreeNodeEditor.FreeDatabase(1104), ContextLoaderTreeNodeEditor.FreeDatabase(1125));
                // Reset so the WMI devices are numbered from 0, independent of the screen count.
                deviceIndex = 0;
                foreach (ManagementBaseObject o in searcher.Get())
                {
                    sb.Add(FormatDeviceHeader(deviceIndex++));
                    sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1194), o[ContextLoaderTreeNodeEditor.FreeDatabase(1241)]));
                    sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1284), o[ContextLoaderTreeNodeEditor.FreeDatabase(1331)]));
                }

                return FormatSection(ContextLoaderTreeNodeEditor.FreeDatabase(1374), sb);
            }
        }

        public static string GetVideoInfo()
        {
            var sb = new List<string>();
            int deviceIndex = 0;
            // Queried in the same scope as the monitor report, with a different query string.
            var searcher = new ManagementObjectSearcher(ContextLoaderTreeNodeEditor.FreeDatabase(1104), ContextLoaderTreeNodeEditor.FreeDatabase(1391));
            foreach (ManagementBaseObject o in searcher.Get())
            {
                sb.Add(FormatDeviceHeader(deviceIndex++));
                // The raw value is divided by 1024 twice and rounded to two decimals: 2147483648
                // gives 2048. A null value converts to 0 instead of throwing.
                sb.Add(ConfigTableTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1462), Math.Round((Convert.ToDouble(o[ContextLoaderTreeNodeEditor.FreeDatabase(1487)]) / 1024 / 1024), 2), ContextLoaderTreeNodeEditor.FreeDatabase(1508)));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1515), o[ContextLoaderTreeNodeEditor.FreeDatabase(1534)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1549), o[ContextLoaderTreeNodeEditor.FreeDatabase(1576)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1599), o[ContextLoaderTreeNodeEditor.FreeDatabase(1632)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1661), o[ContextLoaderTreeNodeEditor.FreeDatabase(1706)]));
            }

            return FormatSection(ContextLoaderTreeNodeEditor.FreeDatabase(1747), sb);
        }

        public static string GetMemoryInfo()
        {
            var sb = new List<string>();
            int deviceIndex = 0;
            // Each returned object becomes one device block with three lines.
            var searcher = new ManagementObjectSearcher(ContextLoaderTreeNodeEditor.FreeDatabase(1104), ContextLoaderTreeNodeEditor.FreeDatabase(1764));
            foreach (ManagementBaseObject o in searcher.Get())
            {
                sb.Add(FormatDeviceHeader(deviceIndex++));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1833), o[ContextLoaderTreeNodeEditor.FreeDatabase(1856)]));
                // The value is divided by 1024 three times: 8589934592 gives 8, and 4294967296
                // gives 4. The result is rounded to two decimals.
                sb.Add(ConfigTableTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1875), Math.Round((Convert.ToDouble(o[ContextLoaderTreeNodeEditor.FreeDatabase(1896)]) / 1024 / 1024 / 1024), 2), ContextLoaderTreeNodeEditor.FreeDatabase(1913)));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1920), o[ContextLoaderTreeNodeEditor.FreeDatabase(1935)]));
            }

            return FormatSection(ContextLoaderTreeNodeEditor.FreeDatabase(1946), sb);
        }

        public static string GetOsInfo()
        {
            var sb = new List<string>();
            var searcher = new ManagementObjectSearcher(ContextLoaderTreeNodeEditor.FreeDatabase(1104), ContextLoaderTreeNodeEditor.FreeDatabase(1959));
            // Unlike the other reports, this writes no device header, so several results would run
            // together without numbering.
            foreach (ManagementObject o in searcher.Get())
            {
                ManagementObject queryObj = o;
                // These two flags come from the running process, not the query result, so they are
                // repeated for every result object.
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2030), Environment.Is64BitOperatingSystem));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2079), Environment.Is64BitProcess));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2112), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2139)]));
                // Reuses the label and property keys of the video report's second line.
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(1515), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(1534)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2162), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2203)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2240), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2279)]));
                // Reuses the processor report's first label and the property key that
                // GetPrinterDrivers reads.
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(814), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2314)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2323), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2340)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2353), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2386)]));
                // Built by concatenation rather than the helper: a label, the first property, a
                // second label, then the second property.
                sb.Add(ContextLoaderTreeNodeEditor.FreeDatabase(2415) + queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2456)] + ContextLoaderTreeNodeEditor.FreeDatabase(2503) + queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2506)]);
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2553), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2570)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2583), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2612)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2637), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2672)]));
                sb.Add(ProcessQueueTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2703), queryObj[ContextLoaderTreeNodeEditor.FreeDatabase(2730)]));
            }

            return FormatSection(ContextLoaderTreeNodeEditor.FreeDatabase(2753), sb);
        }

        /// <summary>
        /// Returns one string per printer from a single property of each result. A null property
        /// makes ToString throw, but only when the caller enumerates the sequence.
        /// </summary>
        public static IEnumerable<string> GetPrinterDrivers()
        {
            var query = new ObjectQuery(ContextLoaderTreeNodeEditor.FreeDatabase(2758));
            var searcher = new ManagementObjectSearcher(query);
            var results = searcher.Get();
            // Select is deferred, so the projection runs each time the returned sequence is
            // enumerated.
            return results.Cast<ManagementObject>().Select(e => e[ContextLoaderTreeNodeEditor.FreeDatabase(2314)].ToString());
        }

        /// <summary>
        /// Codes 0, 1, 2, 3, 5, 6 and 9 each map to their own string. Any other value, such as 4, 7
        /// or 8, gets the default string.
        /// </summary>
        private static string GetArchitectureName(UInt16 architecture)
        {
            switch (architecture)
            {
                case 0:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2813);
                case 1:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2820);
                case 2:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2829);
                case 3:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2840);
                case 5:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2855);
                case 6:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2862);
                case 9:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2905);
                default:
                    return ContextLoaderTreeNodeEditor.FreeDatabase(2912);
            }
        }

        /// <summary>
        /// Composes the title, upper-cased with the current culture, with the lines joined by a
        /// separator string. Each line is first passed through FormatLine.
        /// </summary>
        private static string FormatSection(string title, IEnumerable<string> lines)
        {
            return ClientConverterTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2941), title.ToUpper(), ContextLoaderTreeNodeEditor.FreeDatabase(2944), string.Join(ContextLoaderTreeNodeEditor.FreeDatabase(2955), lines.Select(FormatLine)));
        }

        private static string FormatDeviceHeader(int index)
        {
            // Uses the same format key as FormatSection, with the index and a different trailing
            // string.
            return ConfigTableTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2941), index, ContextLoaderTreeNodeEditor.FreeDatabase(2960));
        }

        private static string FormatLine(string line)
        {
            // Applied to every line, device headers included, inside FormatSection.
            return EmulatorSettingsTreeNodeEditor.FreeComponent(ContextLoaderTreeNodeEditor.FreeDatabase(2963), line);
        }
    }
}
