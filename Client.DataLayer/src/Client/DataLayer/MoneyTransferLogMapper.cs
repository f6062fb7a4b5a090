using Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using System;

namespace Client.DataLayer
{
    /// <summary>
    /// Служит для мапинга между портабельными моделями работы с БД и клиентскими моделями вкладки workspace/processing/BackOffice.
    /// </summary>
    internal static class MoneyTransferLogMapper
    {
        #region Перемещения средств - DTO

        /// <summary>
        /// Rebuilds a money movement. The stored Timestamp is converted through
        /// TimestampTokens both ways, so the two methods must stay paired.
        /// </summary>
        public static MoneyTransferLog FreeComponent(this MoneyTransferLogDTO dto)
        {
            var state = new MoneyTransferLog(dto.Time, dto.Description, dto.Amount, (MoneyTransactionType)dto.Type, dto.Balance, dto.Number);
            state.Timestamp = TimestampTokens.FreeDatabase(dto.Timestamp);
            return state;
        }

        /// <summary>
        /// The account id is not part of the model, so the caller passes it in. Type is stored as
        /// its int value.
        /// </summary>
        public static MoneyTransferLogDTO FreeDatabase(this MoneyTransferLog transfer, Guid accountId)
        {
            var dto = new MoneyTransferLogDTO
            {
                Amount = transfer.Amount,
                Balance = transfer.Balance,
                Description = transfer.Description,
                Number = transfer.Number,
                Time = transfer.Time,
                Type = (int)transfer.Type,
                Timestamp = TimestampTokens.FreeDatabase(transfer.Timestamp),
                AccountId = accountId,
            };
            return dto;
        }

        #endregion
    }
}
