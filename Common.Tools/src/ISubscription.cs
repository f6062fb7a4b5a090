namespace Common.Tools
{
    /// <summary>
    /// Holds IEventHandler consumers for one value type; the first two members take a
    /// consumer and the third takes a value.
    /// </summary>
    public interface ISubscription<T>
    {
        void FreeComponent(IEventHandler<T> p0);

        void FreeDatabase(IEventHandler<T> p0);

        void ClearSymbol(T p0);
    }
}
