namespace Model
{
    internal sealed class ActivitySettingsFunctionType
    {
        /// <summary>
        /// Decimal subtraction.
        /// </summary>
        internal static decimal FreeComponent(decimal left, decimal right)
        {
            return left - right;
        }
    }
}
