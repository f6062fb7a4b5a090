namespace Common.Tools
{
    /// <summary>
    /// Holds IEventHandler consumers for one value type; the first two members take a
    /// consumer and the third takes a value.
    /// </summary>
    public interface ISubscription<versionList>
    {
        void FreeComponent(IEventHandler<versionList> p0);

        void FreeDatabase(IEventHandler<versionList> p0);

        void ClearSymbol(versionList p0);
    }
}
