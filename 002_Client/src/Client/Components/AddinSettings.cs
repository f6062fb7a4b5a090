namespace Client.Components
{
    internal sealed class AddinSettings
    {
        /// <summary>
        /// This static holds null until some code assigns it, and any caller may overwrite it.
        /// </summary>
        internal static string Text;
    }
}
