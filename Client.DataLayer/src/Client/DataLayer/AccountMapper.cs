/*
 * Copies a trade account's Id and Number into a new AccountDTO, as an extension method.
 */
using GarsaVik.Client.DataLayer.DTO;
using Model.Client;

namespace Client.DataLayer
{
    internal static class AccountMapper
    {
        public static AccountDTO FreeComponent(this UserTradeAccount account)
        {
            var dto = new AccountDTO();
            dto.Id = account.Id;
            dto.Number = account.Number;
            return dto;
        }
    }
}
