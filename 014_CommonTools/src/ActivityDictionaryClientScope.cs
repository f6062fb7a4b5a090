using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class ActivityDictionaryClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly ActivityDictionaryClientScope versionList;
    }
}
