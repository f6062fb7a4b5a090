/*
 * Flattens a ReportData into one Name and Value pair, joining each Value item with no separator;
 * an empty Value leaves null.
 */
namespace ReportsCollector.ReportInfo
{
    public class UiReportData
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public UiReportData(ReportData data)
        {
            Name = data.Name;
            foreach (var item in data.Value)
            {
                Value += item;
            }
        }

        public UiReportData()
        {

        }
    }
}
