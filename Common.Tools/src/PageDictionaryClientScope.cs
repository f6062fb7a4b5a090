/*
 * Keeps one mutable static LoginInfo slot, holding its default until assigned.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts.Client.Global;

    internal sealed class PageDictionaryClientScope
    {
        // FIELDS //

        internal static LoginInfo versionList;
    }
}
