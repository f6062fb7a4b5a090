namespace Model
{
    internal sealed class FileStreamFunctionType
    {
        /// <summary>
        /// TimeSpan less-than-or-equal.
        /// </summary>
        internal static bool FreeComponent(System.TimeSpan left, System.TimeSpan right)
        {
            return left <= right;
        }
    }
}
