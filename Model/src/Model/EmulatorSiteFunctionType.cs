namespace Model
{
    internal sealed class EmulatorSiteFunctionType
    {
        /// <summary>
        /// String concatenation; a null part counts as empty.
        /// </summary>
        internal static string FreeComponent(string left, string right)
        {
            return string.Concat(left, right);
        }
    }
}
