namespace Common.Tools
{
    /// <summary>
    /// Очередь
    /// </summary>
    /// <typeparam name="T">Тип хранимых данных</typeparam>
    internal sealed class SimpleQueue<T> : AbstractQueue<T>
    {
        public SimpleQueue() { }

        public override bool ClearSymbol(T @event)
        {
            // No limit and no deduplication; every item is kept.
            Items.Add(@event);
            return !ShowResource();
        }
    }
}
