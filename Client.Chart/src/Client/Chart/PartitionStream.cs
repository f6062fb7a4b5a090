using System;
using Client.Chart;
using GarsaVik.Model.Client.Undo;
using GarsaVik.Model.Programming.Undo;

namespace Client.Chart
{
    /// <summary>
    /// Serves as the base for a class that encapsulates event data for a class that implements the <see cref="global::Client.Chart.IUndoRedo"/> interface.
    /// </summary>
    public sealed class PartitionStream : global::System.EventArgs
    {
        /// <summary>
        /// Name of the changed property, stored through the public setter in the constructor.
        /// </summary>
        private string propertyName;
        /// <summary>
        /// Holds the value from before the change, as passed to the constructor's oldPropertyValue.
        /// </summary>
        private object propertyValue;

        /// <summary>
        /// Initializes a new instance of the global::Client.Chart.PartitionStream. 
        /// </summary>
        public PartitionStream(string propertyName, object oldPropertyValue)
        {
            // Both values go through the public setters, so later handlers can overwrite them.
            PropertyName = propertyName;
            PropertyValue = oldPropertyValue;
        }

        /// <summary>
        /// Gets or sets the name of the property that has been changed.
        /// </summary>
        public string PropertyName { get { return propertyName; } set { propertyName = value; } }

        /// <summary>
        /// Gets or sets the old value of the property that has been changed.
        /// </summary>
        public object PropertyValue { get { return propertyValue; } set { propertyValue = value; } }
    }
}
