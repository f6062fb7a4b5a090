namespace Common.NormeRix
{
    /// <summary>
    /// One line sample of the shared lists that the dash-style and thickness converters pick from.
    /// </summary>
    public class LineSample
    {
        public int LThickness { get; set; }

        /// <summary>
        /// True when both name the same sample.
        /// </summary>
        internal static bool ClearSymbol(LineSample versionList, LineSample previousOutput)
        {
            return Equals(versionList, previousOutput);
        }
    }
}
