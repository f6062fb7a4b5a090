namespace Client.DataLayer
{
    /// <summary>
    /// Base of the static factories that hand out the query builders.
    /// </summary>
    internal abstract class QueryFactoryBase
    {
    }
}
