namespace Proxy.Api.Common
{
    using System;

    /// <summary>
    /// Contains price scale as an attribute for an instrument inside the broker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class PriceScaleAttribute : Attribute
    {
        /// <summary>
        /// Gets scale for the specified instrument.
        /// </summary>
        public readonly int PriceScale;

        /// <summary>
        /// Initializes a new instance of the <see cref="PriceScaleAttribute"/> class.
        /// </summary>
        /// <param name="priceScale">Scale related to a certain instrument.</param>
        public PriceScaleAttribute(int priceScale)
        {
            // The value is stored as given, without any range check. It can be applied only to
            // fields and only once per field.
            this.PriceScale = priceScale;
        }
    }
}
