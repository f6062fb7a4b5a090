using System;
using System.Collections.ObjectModel;
using System.Linq;
using Model;

namespace GarsaVik.Model.Collections
{
    /// <summary>
    /// A list whose items are also found by the Guid that the identity function gives each one.
    /// </summary>
    [Serializable]
    public class IdentityList<T> : Collection<T>, IKeyedList<T>, IReadOnlyKeyedList<T>
    {
        public IdentityList(Func<T, Guid> identityFunction)
        {
            IdentityFunction = identityFunction;
        }

        public Func<T, Guid> IdentityFunction { get; private set; }

        /// <summary>
        /// Default of T when no item has the id.
        /// </summary>
        public T this[Guid id]
        {
            get { return this.FirstOrDefault(item => IdentityFunction(item) == id); }
        }

        public bool Contains(Guid id)
        {
            return this.Any(item => IdentityFunction(item) == id);
        }
    }
}
