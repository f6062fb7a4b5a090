/*
 * Entity lookup contract that returns success and hands the entity back through an out parameter.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    public interface IEntityCache<TEntity, in TKey>
    {
         bool FreeComponent(TKey p0, out TEntity p1);
     }

}
