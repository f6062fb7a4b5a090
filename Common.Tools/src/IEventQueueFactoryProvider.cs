namespace Common.Tools
{
    using System.ComponentModel.Composition;

    public interface IEventQueueFactoryProvider
    {
        /// <summary>
        /// The element type is chosen per call; implementations return a IEventQueueFactory of
        /// that type.
        /// </summary>
        IEventQueueFactory<T> FreeDatabase<T>();
    }
}
