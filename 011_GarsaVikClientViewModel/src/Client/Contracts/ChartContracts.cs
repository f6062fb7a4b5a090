// Contracts of the chart (its tools, items and view settings), the time frames and the MEF host
// that the chart part implements and the view models use.
namespace Client.Contracts
{
    /// <summary>
    /// A drawing tool of the chart.
    /// </summary>
    public interface ConnectionQueue : DatabaseLayout
    {
    }

    /// <summary>
    /// An item drawn on the chart.
    /// </summary>
    public interface DatabaseLayout
    {
    }

    /// <summary>
    /// The settings of the chart's rates.
    /// </summary>
    public interface ActivityProvider
    {
    }

    /// <summary>
    /// How the chart view scales and scrolls.
    /// </summary>
    public interface BookmarkLoader
    {
        bool Autoscale { get; set; }

        bool Autoscroll { get; set; }

        bool EndShift { get; set; }
    }

    /// <summary>
    /// A time frame of the chart; its name is the period's text.
    /// </summary>
    public interface AssemblyDictionary
    {
        string Name { get; }
    }
}
