/*
 * Queue that holds at most one entry per equal event; IndexOf finds matches using the type's
 * IEquatable equality.
 */
namespace Common.Tools
{
    /// <summary>
    /// Очередь
    /// </summary>
    /// <typeparam name="T">Тип хранимых данных</typeparam>
    internal sealed class UniqueQueue<T> : AbstractQueue<T>
        where T : System.IEquatable<T>
    {
        public UniqueQueue() { }

        public override bool ClearSymbol(T @event)
        {
            // An equal event already queued is overwritten in place and keeps its position. For
            // example, a,b plus a new b2 equal to b gives a,b2.
            int index = Items.IndexOf(@event);

            if (index == -1)
            {
                Items.Add(@event);
            }
            else
            {
                Items[index] = @event;
            }

            return !ShowResource();
        }
    }
}
