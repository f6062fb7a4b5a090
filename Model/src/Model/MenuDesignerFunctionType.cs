namespace Model
{
    internal sealed class MenuDesignerFunctionType
    {
        /// <summary>
        /// A new array of that many null entries.
        /// </summary>
        internal static object[] FreeComponent(int value)
        {
            return new object[value];
        }
    }
}
