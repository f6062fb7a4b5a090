namespace Model
{
    internal sealed class PluginFactoryFunctionType
    {
        /// <summary>
        /// Explicit conversion of a decimal to double.
        /// </summary>
        internal static double FreeComponent(decimal value)
        {
            return (double)value;
        }
    }
}
