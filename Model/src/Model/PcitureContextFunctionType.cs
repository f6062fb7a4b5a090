namespace Model
{
    internal sealed class PcitureContextFunctionType
    {
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        internal static readonly Instrument versionList;
    }
}
