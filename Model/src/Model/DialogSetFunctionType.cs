namespace Model
{
    internal sealed class DialogSetFunctionType
    {
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        internal static readonly IEventManager versionList;
    }
}
