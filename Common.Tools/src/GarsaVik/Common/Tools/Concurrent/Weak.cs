/*
 * Holds its target through a WeakReference, so the object can still be garbage-collected, after
 * which Value reads null. Two wrappers are equal when their current targets are the same
 * reference. The implicit conversions let a T and a Weak<T> stand in for each other.
 */
using System;

namespace GarsaVik.Common.Tools.Concurrent
{
    /// <summary>
    /// Слабая ссылка на тип. Позволяет сборщику мусора собирать объект
    /// </summary>
    /// <typeparam name="T">Тип объекта для хранения</typeparam>
    [Serializable]
    public class Weak<T> where T : class
    {
        private readonly WeakReference _weakReference = new WeakReference(null);
        
        /// <summary>
        /// Значение
        /// </summary>
        public T Value
        {
            get { return _weakReference.Target as T; }
            
            internal set {
                _weakReference.Target = value;
            }
        }

        public override bool Equals(object other)
        {
            return Equals(other as Weak<T>);
        }

        public bool Equals(Weak<T> other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Targets are compared by reference, so two wrappers whose targets have both been
            // collected compare equal, because both values are null.
            return ReferenceEquals(other.Value, Value);
        }

        public override int GetHashCode()
        {
            return _weakReference == null ? 0 : _weakReference.GetHashCode();
        }

        /// <summary>
        /// A null wrapper throws NullReferenceException here, because Value is read on it.
        /// </summary>
        public static implicit operator T(Weak<T> item)
        {
            return item.Value;
        }

        public static implicit operator Weak<T>(T item)
        {
            return new Weak<T> {Value = item};
        }
    }
}
