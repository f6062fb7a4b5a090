/*
 * Marks a class as a trade system, with a display name, a description and a history depth that
 * defaults to 0; the mark is not inherited by subclasses.
 */
using System;

namespace GarsaVik.Model.Programming.TradeSystems
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TradeSystemAttribute : Attribute
    {
        #region Constructors

        public TradeSystemAttribute(string name)
        {
			HistoryDepth = 0;
            Name = name;

            //perform localization for standard name
            var localizedName = ParametersLocalizer.GetLocalizedValue(name, typeof(global::Model.StrategyResources));
            // The given name is kept unless the resource lookup returns a non-empty localized
            // value.
            if (!string.IsNullOrEmpty(localizedName))
            {
                Name = localizedName;
            }
        }

        #endregion

        #region Public properties

        public string Name { get; set; }
        public string Description { get; set; }
        public int HistoryDepth { get; set; }

        #endregion
    }
}
