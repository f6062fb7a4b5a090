/*
 * Supplies a RowVersion value each time FreeComponent is called.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts.Client.Configuration;

    public interface IRowVersionSource
    {
        RowVersion FreeComponent();
    }
}
