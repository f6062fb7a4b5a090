namespace Model
{
    internal sealed class PathTokenFunctionType
    {
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        internal static readonly ISpreadCalculator versionList;
    }
}
