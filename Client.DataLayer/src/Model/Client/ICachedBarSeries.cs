namespace Model.Client
{
    /// <summary>
    /// The entity of the bar cache: one stored bar series, known by its id.
    /// </summary>
    public interface ICachedBarSeries : IAggregateRoot, IIdentifiable
    {
    }
}
