using System;
using GarsaVik.Model.Client.Charts;
using GarsaVik.Model.Programming.Charts;

namespace Client.Chart
{
    /// <summary>
    /// Provides a base for a class that encapsulates event data when a property has the value as target.
    /// </summary>
    public sealed class SelectionTree : global::System.EventArgs
    {
        private string newPrice;
        private long toolIndex;

        /// <summary>
        /// Initializes a new instance of the global::Client.Chart.SelectionTree class.
        /// </summary>
        public SelectionTree(string newProperty, long idx)
        {
            // The constructor argument newProperty is stored as NewPrice; the setters are private,
            // so the values are fixed after construction.
            NewPrice = newProperty;
            ToolIndex = idx;
        }
        /// <summary>
        /// Gets the new price.
        /// </summary>
        public string NewPrice { get { return newPrice; } private set { newPrice = value; } }

        /// <summary>
        /// Gets the index.
        /// </summary>
        public long ToolIndex { get { return toolIndex; } private set { toolIndex = value; } }
    }
}
