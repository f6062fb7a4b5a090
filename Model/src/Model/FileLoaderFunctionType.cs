namespace Model
{
    /// <summary>
    /// A bar of quotes, the same type as <see cref="IBar"/>.
    /// </summary>
    public interface FileLoaderFunctionType : IBar
    {
    }
}
