/*
 * Treats two report positions as equal when Number and PartiallyNumber both match, and XORs both
 * hashes so equal positions hash alike.
 */
using System.Collections.Generic;

namespace GarsaVik.Client.ViewModel.Reports
{
    public class ReportPositionVmEqualityComparer : IEqualityComparer<IReportPositionVm>
    {
        public bool Equals(IReportPositionVm x, IReportPositionVm y)
        {
            return x.Number == y.Number && x.PartiallyNumber == y.PartiallyNumber;
        }

        public int GetHashCode(IReportPositionVm obj)
        {
            return obj.Number.GetHashCode() ^ obj.PartiallyNumber.GetHashCode();
        }
    }
}
