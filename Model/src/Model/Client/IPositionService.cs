using System;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The position service: open and closed positions, the money transfer log and the balance.
    /// </summary>
    public interface IPositionService
    {
        Task<ClientPosition[]> GetActivePositions();

        Task<ClientPosition[]> GetClosedPositions(DateTime from, DateTime till);

        Task<ClientPosition> GetActivePosition(Guid id);

        Task<MoneyTransferLog[]> GetMoneyTransferLog(DateTime from, DateTime till);

        Task<Tuple<ClientPosition[], MoneyTransferLog[]>> GetClosedPositionsEx(long positionTimestamp, long transferLogTimestamp);

        Task<ClientPosition[]> GetClosedPositions(long positionTimestamp);

        Task<decimal> GetBalance(DateTime from);

        Task<decimal> GetBalance();
    }
}
