namespace Common.Tools
{
    internal sealed class BitmapResolverClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly BitmapResolverClientScope versionList;
    }
}
