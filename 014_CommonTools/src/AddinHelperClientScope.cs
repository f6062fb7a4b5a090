namespace Common.Tools
{
	internal sealed class AddinHelperClientScope
	{
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly AddinHelperClientScope versionList;
    }
}
