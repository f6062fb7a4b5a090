namespace Model
{
    internal sealed class StreamEventArgsFunctionType
    {
        /// <summary>
        /// DateTime subtraction, giving the span between the two times.
        /// </summary>
        internal static System.TimeSpan FreeComponent(System.DateTime left, System.DateTime right)
        {
            return left - right;
        }
    }
}
