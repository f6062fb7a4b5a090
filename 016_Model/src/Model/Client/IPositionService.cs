using System;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The position service: open and closed positions, the money transfer log and the balance.
    /// </summary>
    public interface IPositionService
    {
        Task<AspectContextFunctionType[]> GetActivePositions();

        Task<AspectContextFunctionType[]> GetClosedPositions(DateTime from, DateTime till);

        Task<AspectContextFunctionType> GetActivePosition(Guid id);

        Task<LineEditorFunctionType[]> GetMoneyTransferLog(DateTime from, DateTime till);

        Task<Tuple<AspectContextFunctionType[], LineEditorFunctionType[]>> GetClosedPositionsEx(long positionTimestamp, long transferLogTimestamp);

        Task<AspectContextFunctionType[]> GetClosedPositions(long positionTimestamp);

        Task<decimal> GetBalance(DateTime from);

        Task<decimal> GetBalance();
    }
}
