namespace Model
{
    internal sealed class MethodConverterFunctionType
    {
        /// <summary>
        /// DateTime less-than.
        /// </summary>
        internal static bool FreeComponent(System.DateTime left, System.DateTime right)
        {
            return left < right;
        }
    }
}
