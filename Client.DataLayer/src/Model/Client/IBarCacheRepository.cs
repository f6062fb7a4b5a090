namespace Model.Client
{
    /// <summary>
    /// The local cache of bars, kept in the base database.
    /// </summary>
    public interface IBarCacheRepository : MethodOptionsFunctionType<ICachedBarSeries>, PageResolverFunctionType<ICachedBarSeries>
    {
    }
}
