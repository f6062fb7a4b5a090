namespace Common.Tools
{
    internal sealed class DialogEditorClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly DialogEditorClientScope versionList;
    }
}
