/*
 * Holds eight restrictions for a modal window, each an integer limit paired with a flag that
 * switches it on. Every setter stores its value without comparing it to the old one and raises a
 * change notice through the inherited OnPropertyChanged, so assigning an equal value still
 * notifies. The class itself neither validates the numbers nor links a limit to its flag. A limit
 * keeps its value while its flag is off.
 */
namespace Common.UI
{
	internal sealed class OptimizationRestrictionsViewModel : BaseModalWindowVM
	{
		/// <summary>
		/// Limits start at 0 and flags at false, so a freshly created window has no restriction
		/// switched on.
		/// </summary>
		private int minBalance;

		private int maxProfit;

		private int minMargin;

		private int maxDrawdown;

		private int continuousLoss;

		/// <summary>
		/// Kept apart from continuousLoss with its own flag, so the two loss limits can be enabled
		/// in any combination; the profit pair below is built the same way.
		/// </summary>
		private int continuousLossPositionsCount;

		private int continuousProfit;

		private int continuousProfitPositionsCount;

		/// <summary>
		/// One flag per limit; the flags and the limits are separate fields, and neither setter
		/// touches the other.
		/// </summary>
		private bool isMinBalanceChecked;

		private bool isMaxProfitChecked;

		private bool isMinMarginChecked;

		private bool isMaxDrawdownChecked;

		private bool isContinuousLossChecked;

		private bool isContinuousLossPositionsCountChecked;

		private bool isContinuousProfitChecked;

		private bool isContinuousProfitPositionsCountChecked;

		public bool IsMinBalanceChecked
		{
			get
			{
				return isMinBalanceChecked;
			}
			set
			{
				// Toggling a flag raises only its own notice; the paired limit is not
				// re-announced, so a view bound to the limit keeps showing its last value.
				isMinBalanceChecked = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21267));
			}
		}

		public int MinBalance
		{
			get
			{
				return minBalance;
			}
			set
			{
				// Any int is accepted, including negatives and 0; there is no range clamp here.
				minBalance = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21306));
			}
		}

		public bool IsMaxProfitChecked
		{
			get
			{
				return isMaxProfitChecked;
			}
			set
			{
				isMaxProfitChecked = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21327));
			}
		}

		public int MaxProfit
		{
			get
			{
				return maxProfit;
			}
			set
			{
				maxProfit = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21364));
			}
		}

		public bool IsMinMarginChecked
		{
			get
			{
				return isMinMarginChecked;
			}
			set
			{
				isMinMarginChecked = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21383));
			}
		}

		public int MinMargin
		{
			get
			{
				return minMargin;
			}
			set
			{
				minMargin = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21420));
			}
		}

		public bool IsMaxDrawdownChecked
		{
			get
			{
				return isMaxDrawdownChecked;
			}
			set
			{
				isMaxDrawdownChecked = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21439));
			}
		}

		public int MaxDrawdown
		{
			get
			{
				return maxDrawdown;
			}
			set
			{
				maxDrawdown = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21480));
			}
		}

		public bool IsContinuousLossChecked
		{
			get
			{
				return isContinuousLossChecked;
			}
			set
			{
				isContinuousLossChecked = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21503));
			}
		}

		public int ContinuousLoss
		{
			get
			{
				return continuousLoss;
			}
			set
			{
				continuousLoss = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21550));
			}
		}

		public bool IsContinuousLossPositionsCountChecked
		{
			get
			{
				return isContinuousLossPositionsCountChecked;
			}
			set
			{
				isContinuousLossPositionsCountChecked = value;
				// The position-count flag works independently of IsContinuousLossChecked, so a
				// count limit can be active while the amount limit is off.
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21579));
			}
		}

		public int ContinuousLossPositionsCount
		{
			get
			{
				return continuousLossPositionsCount;
			}
			set
			{
				continuousLossPositionsCount = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21654));
			}
		}

		public bool IsContinuousProfitChecked
		{
			get
			{
				return isContinuousProfitChecked;
			}
			set
			{
				isContinuousProfitChecked = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21711));
			}
		}

		public int ContinuousProfit
		{
			get
			{
				return continuousProfit;
			}
			set
			{
				continuousProfit = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21762));
			}
		}

		public bool IsContinuousProfitPositionsCountChecked
		{
			get
			{
				return isContinuousProfitPositionsCountChecked;
			}
			set
			{
				isContinuousProfitPositionsCountChecked = value;
				// Mirrors the loss-count pair: its own flag and its own notice, with no link to
				// IsContinuousProfitChecked.
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21795));
			}
		}

		public int ContinuousProfitPositionsCount
		{
			get
			{
				return continuousProfitPositionsCount;
			}
			set
			{
				continuousProfitPositionsCount = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21874));
			}
		}
	}
}
