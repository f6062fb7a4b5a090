/*
 * Wraps a delegate that returns an enumerator in an IEnumerable, so the enumerator can be used
 * with foreach or LINQ.
 */
using System;
using System.Collections.Generic;
namespace Common.Tools
{
    public static class EnumerableAdapter<TResult>
    {
        /// <summary>
        /// 将迭代器装饰为一个可迭代对象。
        /// </summary>
        /// <param name="enumeratorFactory">返回迭代器的委托。</param>
        public static IEnumerable<TResult> FreeComponent(Func<IEnumerator<TResult>> enumeratorFactory)
        {
            return new DelegateEnumerable
            {
                EnumeratorFactory = enumeratorFactory
            };
        }

        private sealed class DelegateEnumerable : IEnumerable<TResult>
        {
            /// <summary>
            /// 获取实际的枚举器。
            /// </summary>
            public Func<IEnumerator<TResult>> EnumeratorFactory { get; set; }

            public IEnumerator<TResult> GetEnumerator()
            {
                // The factory runs on every GetEnumerator call, so each enumeration gets whatever
                // enumerator the delegate returns at that moment.
                return EnumeratorFactory();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                // The non-generic interface is routed to the same factory call.
                return GetEnumerator();
            }
        }
    }
}
