using System;
using GarsaVik.Model.DataAccess;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Trade
{
    /// <summary>
    /// Each value is a distinct power of two, so kinds can be combined, for example Comission |
    /// Swap equals 6.
    /// </summary>
    [Flags]
    public enum Kind
    {
        /// <summary>
        /// Результат совершения торговых операций с инструментом.
        /// </summary>
        OrderResult = 1,

        /// <summary>
        /// Комиссия.
        /// </summary>
        Comission = 2,

        /// <summary>
        /// Свопы.
        /// </summary>
        Swap = 4,

        /// <summary>
        /// Изменение баланса ДЕМО счета.
        /// </summary>
        DemoAccountBalance = 8,

        /// <summary>
        /// Изменение баланса РЕАЛЬНОГО счета.
        /// </summary>
        RealAccountBalance = 16,

        /// <summary>
        /// Изменение бонусного баланса.
        /// </summary>
        RealBonusBalance = 32
    }
}
