namespace Model
{
    internal sealed class ResourceTableFunctionType
    {
        /// <summary>
        /// DateTime equality.
        /// </summary>
        internal static bool FreeComponent(System.DateTime left, System.DateTime right)
        {
            return left == right;
        }
    }
}
