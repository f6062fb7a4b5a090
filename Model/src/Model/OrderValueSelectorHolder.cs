/*
 * Static delegate slot that maps an IOrder to a decimal; it starts as null.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Model
{
    internal sealed class OrderValueSelectorHolder
    {
        internal static Func<IOrder, decimal> Selector;
    }
}
