namespace Common.Tools
{
    internal sealed class ImageTreeClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly ImageTreeClientScope versionList;
    }
}
