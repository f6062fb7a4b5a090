namespace Model
{
    internal sealed class OptionsDictionaryFunctionType
    {
        /// <summary>
        /// Sets the value to an empty nullable decimal.
        /// </summary>
        internal static void FreeComponent(ref decimal? value)
        {
            value = new decimal?();
        }
    }
}
