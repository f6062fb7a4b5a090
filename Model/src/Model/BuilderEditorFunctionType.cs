namespace Model
{
    internal sealed class BuilderEditorFunctionType
    {
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        internal static readonly Instrument versionList;
    }
}
