/*
 * Defines a base for trade report view models. FillData clears the data and resets a flag, so the
 * first RefreshData afterwards skips ReinitProperties and later refreshes call it.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    public abstract class TradeReportsBaseVm : ViewModelBase
    {
        protected TradeReportsBaseVm()
        {
        }

        protected bool NeedToReinitProperties { get; set; }

        public virtual void ClearAll()
        {
        }

        public virtual void FillData(decimal initDeposit)
        {
            ClearAll();
            NeedToReinitProperties = false;
        }

        /// <summary>
        /// After FillData, the first call only sets the flag; from the second call on,
        /// ReinitProperties runs before the flag is set again.
        /// </summary>
        public virtual void RefreshData()
        {
            if (NeedToReinitProperties)
                ReinitProperties();
            NeedToReinitProperties = true;
        }

        protected virtual void ReinitProperties()
        {
        }
    }
}
