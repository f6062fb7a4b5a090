namespace Common.Tools
{
    internal sealed class ImageCollectionClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly ImageCollectionClientScope versionList;
    }
}
