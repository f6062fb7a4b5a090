using GarsaVik.Common.Contracts.Client.TickService.DTO;
using System.Collections.Generic;

namespace Common.Tools
{
    public sealed class TickSortByDate : IComparer<TickInfoDTO>
    {

        public int Compare(TickInfoDTO x, TickInfoDTO y)
        {
            if (x.ServerTime < y.ServerTime) {return -1;}
            if (x.ServerTime > y.ServerTime) { return 1; }
            return 0;
        }
    }
}
