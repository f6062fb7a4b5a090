namespace Model
{
    internal sealed class PcitureQueueFunctionType
    {
        /// <summary>
        /// DateTime greater-than-or-equal.
        /// </summary>
        internal static bool FreeComponent(System.DateTime left, System.DateTime right)
        {
            return left >= right;
        }
    }
}
