/*
 * Orders ticks ascending by their Sequence value, not by time. Equal sequences compare as 0, and
 * null arguments throw.
 */
using GarsaVik.Common.Contracts.Client.TickService.DTO;
using System.Collections.Generic;

namespace Common.Tools
{
    public sealed class TickSortByDate : IComparer<TickInfoDTO>
    {

        public int Compare(TickInfoDTO x, TickInfoDTO y)
        {
            if (x.Sequence < y.Sequence) {return -1;}
            if (x.Sequence > y.Sequence) { return 1; }
            return 0;
        }
    }
}
