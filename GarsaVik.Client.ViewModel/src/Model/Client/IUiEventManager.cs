namespace Model.Client
{
    /// <summary>
    /// The event manager of a program's windows, which delivers the events it queued.
    /// </summary>
    public interface IUiEventManager : IEventManager
    {
        void DeliverQueued();
    }
}
