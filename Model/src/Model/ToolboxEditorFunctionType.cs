namespace Model
{
    internal sealed class ToolboxEditorFunctionType
    {
        /// <summary>
        /// True when the array holds at least one element.
        /// </summary>
        internal static bool FreeComponent(MultiStageLeverage[] value)
        {
            return System.Linq.Enumerable.Any(value);
        }
    }
}
