using System;

namespace Client.Chart
{
    /// <summary>
    /// Marked with MeansImplicitUseAttribute using both default flag sets.
    /// </summary>
    [MeansImplicitUseAttribute]
    public sealed class PublicAPIAttribute : Attribute
    {
        /// <summary>
        /// Takes no arguments and keeps nothing.
        /// </summary>
        public PublicAPIAttribute() { }
        /// <summary>
        /// The comment is accepted but never stored.
        /// </summary>
        public PublicAPIAttribute(string comment) { }
    }
}
