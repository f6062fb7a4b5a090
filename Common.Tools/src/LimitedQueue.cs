/*
 * Queue capped at a fixed number of items: adding to a full queue first drops the oldest item.
 */
namespace Common.Tools
{
    /// <summary>
    /// Очередь
    /// </summary>
    /// <typeparam name="T">Тип хранимых данных</typeparam>
    internal sealed class LimitedQueue<T> : AbstractQueue<T>
    {
        private readonly int _limit;

        public LimitedQueue(int limit)
        {
            _limit = limit;
        }

        public override bool ClearSymbol(T item)
        {
            // Example with limit 3 holding a,b,c: adding d removes a, which leaves b,c,d. The
            // result is always true, since the list is non-empty after Add.
            if (Items.Count >= _limit)
            {
                Items.RemoveAt(0);
            }

            Items.Add(item);
            return !ShowResource();
        }
    }
}
