/*
 * Carries the metadata of one parameter property or field: display name, default, minimum and
 * maximum, mask, increment, group, header, postfix and a lot flag. It also holds an Order that
 * CallerLineNumber fills with the line of the attribute usage unless a value is passed. Name,
 * Header and Postfix are each looked up through ParametersLocalizer against StrategyResources, and
 * the given text is replaced only when a non-empty localized value comes back.
 */
using System;
using System.Runtime.CompilerServices;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class ParameterAttribute : Attribute
    {
        private readonly int _order;
        private string _header;
        private string _postfix;

        /// <summary>
        /// LocalizableParameterAttribute uses this constructor; it sets Name itself and passes its
        /// own caller line on through order.
        /// </summary>
        public ParameterAttribute([CallerLineNumber] int order = 0)
        {
            _order = order;
        }

        public ParameterAttribute(string name, [CallerLineNumber] int order = 0)
        {
            this._order = order;
            Name = name;
            var name1 = ParametersLocalizer.GetLocalizedValue(name, typeof(global::Model.StrategyResources));
            if (!string.IsNullOrEmpty(name1))
                Name = name1;
        }

        public string Name { get; set; }

        public object DefaultValue { get; set; }

        public object MinValue { get; set; }

        public object MaxValue { get; set; }

        public string Mask { get; set; }

        public object Increment { get; set; }

        public string GroupId { get; set; }

        public string Header
        {
            get { return _header; }
            // The raw value is kept when the lookup returns null or empty, so plain text works as
            // well as a resource key.
            set
            {
                _header = value;
                var name = ParametersLocalizer.GetLocalizedValue(value, typeof(global::Model.StrategyResources));
                if (!string.IsNullOrEmpty(name))
                    _header = name;
            }
        }

        public string Postfix
        {
            get { return _postfix; }
            set
            {
                _postfix = value;
                var name = ParametersLocalizer.GetLocalizedValue(value, typeof(global::Model.StrategyResources));
                if (!string.IsNullOrEmpty(name))
                    _postfix = name;
            }
        }

        public bool IsLot { get; set; }

        [Intellisense(false)]
        public int Order
        {
            get { return _order; }
        }
    }
}
