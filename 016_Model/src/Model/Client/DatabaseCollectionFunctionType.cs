namespace Model.Client
{
    /// <summary>
    /// The system log that the trade account writes its events to.
    /// </summary>
    public interface DatabaseCollectionFunctionType
    {
    }
}
