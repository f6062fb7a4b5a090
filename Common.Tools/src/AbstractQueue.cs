/*
 * Base class for the event queues: each subclass decides in ClearSymbol how an item enters the
 * shared list. SortProcess always takes from the front of that list, and ShowResource reports
 * whether the list is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Tools
{
    /// <summary>
    /// Очередь
    /// </summary>
    /// <typeparam name="T">Тип хранимых данных</typeparam>
    internal abstract class AbstractQueue<T> : IEventQueue<T>
    {
        public abstract bool ClearSymbol(T item);

        private readonly IList<T> _items = new List<T>();

        protected AbstractQueue() { }

        /// <summary>
        /// Внутренняя коллекция для хранения данных
        /// </summary>
        protected IList<T> Items => _items;

        /// <summary>
        /// Removes and returns the first item. On an empty list it returns false and sets item to
        /// default(T).
        /// </summary>
        public bool SortProcess(out T item)
        {
            if (Items.Count > 0)
            {
                item = Items.First();
                Items.RemoveAt(0);
                return true;
            }

            item = default(T);
            return false;
        }

        public bool ShowResource()
        {
            return !Items.Any();
        }
    }
}
