// ReSharper disable CheckNamespace
namespace GarsaVik.Model.Programming.Indicators
// ReSharper restore CheckNamespace
{
    using System;

    /// <summary>
    /// Indicator attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class IndicatorAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public IndicatorAttribute()
        {
            Location = IndicatorLocation.SeparateWindow;
            Precision = 3;
            // NaN leaves the scale limit unset; a finite value has to be assigned explicitly to
            // fix it.
            MinValue = double.NaN;
            MaxValue = double.NaN;
            // By default the last 500 calculation results are kept.
            HistoryDepth = 500;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IndicatorAttribute(string name)
            : this()
        {
            Name = name;
            // The given name is used as a key for a localized lookup; when no translation is
            // found, the name passed in is kept as it is.
            string localizedValue = ParametersLocalizer.GetLocalizedValue(name, typeof(global::Model.StrategyResources));
            if (!string.IsNullOrEmpty(localizedValue))
            {
                Name = localizedValue;
            }
        }

        /// <summary>
        /// Name of the indicator.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Some description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Indicates if levels are allowed for this type of indicator.
        /// </summary>
        public bool LevelsAllowed { get; set; }

        /// <summary>
        /// Location type.
        /// </summary>
        public IndicatorLocation Location { get; set; }

        /// <summary>
        /// Lower limit of graph scale.
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// Upper limit of the graph scale.
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Number of decimal places to display of published values (0-10).
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// Number of stored indicator calculation results.
        /// </summary>
        public int HistoryDepth { get; set; }
    }
}
