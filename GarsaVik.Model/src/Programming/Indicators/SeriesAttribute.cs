/*
 * Marks a public property or field of an indicator as an output series and carries its drawing
 * settings, which IndicatorInfo turns into one SeriesProperties per member.
 */
using System;

namespace GarsaVik.Model.Programming.Indicators {
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class SeriesAttribute : Attribute {
        /// <summary>
        /// Defaults to a red solid line of width 1; CharCode and PixelShift keep their type
        /// defaults.
        /// </summary>
        public SeriesAttribute() {
            Color = Color.Red;
            Width = 1;
            DashStyle = LineDashStyle.Solid;
            Style = SeriesStyle.Line;
        }

        /// <summary>
        /// A non-empty ParametersLocalizer result replaces the given name; otherwise the raw name
        /// stays.
        /// </summary>
        public SeriesAttribute(string name)
            : this() {
            Name = name;
            string localizedValue = ParametersLocalizer.GetLocalizedValue(name, typeof(global::Model.StrategyResources));
            if (!string.IsNullOrEmpty(localizedValue)) {
                Name = localizedValue;
            }
        }

        public string Name { get; set; }

        public int Width { get; set; }

        public Color Color { get; set; }

        public SeriesStyle Style { get; set; }

        public LineDashStyle DashStyle { get; set; }

        public CharCode CharCode { get; set; }

        public int PixelShift { get; set; }
    }
}
