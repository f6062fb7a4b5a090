namespace Common.Tools
{
    internal sealed class AspectFactoryClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly AspectFactoryClientScope versionList;
    }
}
