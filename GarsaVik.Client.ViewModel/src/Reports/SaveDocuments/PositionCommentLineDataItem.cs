/*
 * Row data for a position comment table, holding an integer number, a partial-number string, a
 * mergeable creation date and the IRowAlternationIndex flag.
 */
using GarsaVik.Client.LayoutControls.Documents;
using GarsaVik.Client.LayoutControls.Models;

namespace GarsaVik.Client.ViewModel.Reports.SaveDocuments
{
    internal struct PositionCommentLineDataItem : IRowAlternationIndex
    {
        public int Number { get; set; } 
        public string PartiallyNumber { get; set; }
        public MergeableString DateCreated { get; set; }
        public bool IncreaseAlternationIndex { get; set; }
    }
}
