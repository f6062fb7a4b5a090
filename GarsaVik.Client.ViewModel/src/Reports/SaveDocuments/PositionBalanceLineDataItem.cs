/*
 * Row data for a position balance table: a mergeable number cell, the balance text and the flag
 * that IRowAlternationIndex requires.
 */
using GarsaVik.Client.LayoutControls.Documents;
using GarsaVik.Client.LayoutControls.Models;

namespace GarsaVik.Client.ViewModel.Reports.SaveDocuments
{
    internal struct PositionBalanceLineDataItem : IRowAlternationIndex
    {
        public MergeableString Number { get; set; } 
        public string Balance { get; set; }
        public bool IncreaseAlternationIndex { get; set; }
    }
}
