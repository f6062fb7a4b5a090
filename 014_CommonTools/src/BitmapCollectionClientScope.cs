namespace Common.Tools
{
    internal sealed class BitmapCollectionClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly BitmapCollectionClientScope versionList;
    }
}
