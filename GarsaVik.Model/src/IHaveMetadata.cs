namespace GarsaVik.Model
{
    /// <summary>
    /// An entity that carries metadata.
    /// </summary>
    public interface IHaveMetadata
    {
    }
}
