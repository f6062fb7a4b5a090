using System;

namespace GarsaVik.Common.Contracts.Client.Global.MoneyTransfer
{
    /// <summary>
    /// Вид движения денег
    /// </summary>
    [Flags]
    public enum Kind
    {
        /// <summary>
        /// Результаты ордеров
        /// </summary>
        OrderResult = 0x01,

        /// <summary>
        /// Комиссия
        /// </summary>
        Comission = 0x02,

        /// <summary>
        /// Своп
        /// </summary>
        Swap = 0x04,

        /// <summary>
        /// Ввод/вывод ДС на демо счет
        /// </summary>
        DemoAccountBalance = 0x08,

        /// <summary>
        /// Ввод/вывод ДС на реальный счет
        /// </summary>
        RealAccountBalance = 0x10
    }
}
