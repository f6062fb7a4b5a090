/*
 * Declares one method that takes a decimal amount, two currency Guids and an OrderKind and returns
 * a decimal.
 */
using GarsaVik.Common.Contracts.Client.Global;
using System;

namespace Common.Tools
{
    public interface ICurrencyConverter
    {
        decimal ClearSymbol(decimal amount, Guid fromCurrencyId, Guid toCurrencyId, OrderKind orderKind);
    }
}
