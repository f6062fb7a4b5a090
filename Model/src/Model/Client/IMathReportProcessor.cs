using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// The math report processor: the statistics of the closed positions from the initial deposit.
    /// </summary>
    public interface IMathReportProcessor
    {
        MathReport CreateMathReport(IList<ClientPosition> positions, decimal initialDeposit, bool isIpamm);
    }
}
