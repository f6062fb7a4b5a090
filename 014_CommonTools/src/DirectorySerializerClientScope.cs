namespace Common.Tools
{
    internal sealed class DirectorySerializerClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly DirectorySerializerClientScope versionList;
    }
}
