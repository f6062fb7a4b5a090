using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    /// <summary>
    /// Экземпляр DTO для передачи данных о торговом счете надо слоями программы
    /// </summary>
    public class AccountDTO
    {
        #region Properties

        /// <summary>
        /// Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Номер торгового счета
        /// </summary>
        public string Number { get; set; }

        #endregion
    }
}
