/*
 * Holds eight optimization limits, each a bool flag paired with an int value, and stores all of
 * them on the view model. The constructor writes the defaults through the public properties. Each
 * property reads or writes the view model, and the explicit interface region maps every flag and
 * value to those same properties. A caller can build the dialog, adjust any pair, show it and read
 * the pairs back. Nothing here validates a value or links a flag to its value, so a value can
 * still be read when its flag is false.
 */
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	/// <summary>
	/// Lets the user switch each optimization limit on or off and set its value. Every limit is a
	/// checked flag paired with an int.
	/// </summary>
	internal sealed class OptimizationRestrictionsDialog : BaseDialog<OptimizationRestrictionsViewModel, OptimizationRestrictionsView>, IOptimizationRestrictionsDialog
	{
		/// <summary>
		/// Every limit starts enabled with a default value. The defaults go through the properties,
		/// so the view model already holds them when the dialog is shown.
		/// </summary>
		public OptimizationRestrictionsDialog()
		{
			// The width and the title are set before the defaults. Neither reads a limit, so this
			// order has no effect on them.
			SetDesiredWidth(750);
			Title = ResourcesLocalization.Resources.Dialogs_OptimizationRestrictions_Title;
			// Callers that want other defaults must overwrite both the flag and the value after
			// construction, because the constructor sets both for every limit.
			IsMinBalanceChecked = true;
			// The values are plain ints with no unit or range enforced here. For example,
			// MinMargin 30 and MaxDrawdown 70 could just as well be negative or above 100.
			MinBalance = 200;
			IsMaxProfitChecked = true;
			MaxProfit = 10000;
			IsMinMarginChecked = true;
			MinMargin = 30;
			IsMaxDrawdownChecked = true;
			MaxDrawdown = 70;
			IsContinuousLossChecked = true;
			ContinuousLoss = 5000;
			IsContinuousLossPositionsCountChecked = true;
			// The count limits (10 losing positions, 30 profitable positions) use the same int
			// type as the money limits, so this class cannot tell them apart.
			ContinuousLossPositionsCount = 10;
			IsContinuousProfitChecked = true;
			ContinuousProfit = 10000;
			IsContinuousProfitPositionsCountChecked = true;
			// After this line all sixteen view model members (eight flags, eight values) hold
			// known values, replacing whatever the view model started with.
			ContinuousProfitPositionsCount = 30;
		}

		/// <summary>
		/// Each flag and value here reads and writes the view model directly, so the view and these
		/// properties never disagree.
		/// </summary>
		public bool IsMinBalanceChecked
		{
			get
			{
				return ViewModel.IsMinBalanceChecked;
			}
			set
			{
				ViewModel.IsMinBalanceChecked = value;
			}
		}

		/// <summary>
		/// This is the value half of the min-balance pair. The getter returns the last stored
		/// number even when IsMinBalanceChecked is false.
		/// </summary>
		public int MinBalance
		{
			get
			{
				return ViewModel.MinBalance;
			}
			set
			{
				ViewModel.MinBalance = value;
			}
		}

		public bool IsMaxProfitChecked
		{
			get
			{
				return ViewModel.IsMaxProfitChecked;
			}
			set
			{
				ViewModel.IsMaxProfitChecked = value;
			}
		}

		public int MaxProfit
		{
			get
			{
				return ViewModel.MaxProfit;
			}
			set
			{
				ViewModel.MaxProfit = value;
			}
		}

		public bool IsMinMarginChecked
		{
			get
			{
				return ViewModel.IsMinMarginChecked;
			}
			set
			{
				ViewModel.IsMinMarginChecked = value;
			}
		}

		public int MinMargin
		{
			get
			{
				return ViewModel.MinMargin;
			}
			set
			{
				ViewModel.MinMargin = value;
			}
		}

		public bool IsMaxDrawdownChecked
		{
			get
			{
				return ViewModel.IsMaxDrawdownChecked;
			}
			set
			{
				ViewModel.IsMaxDrawdownChecked = value;
			}
		}

		public int MaxDrawdown
		{
			get
			{
				return ViewModel.MaxDrawdown;
			}
			set
			{
				ViewModel.MaxDrawdown = value;
			}
		}

		/// <summary>
		/// Losing streaks have two separate limits, an amount and a positions count. Each has its
		/// own flag, so one can be enabled without the other.
		/// </summary>
		public bool IsContinuousLossChecked
		{
			get
			{
				return ViewModel.IsContinuousLossChecked;
			}
			set
			{
				ViewModel.IsContinuousLossChecked = value;
			}
		}

		public int ContinuousLoss
		{
			get
			{
				return ViewModel.ContinuousLoss;
			}
			set
			{
				ViewModel.ContinuousLoss = value;
			}
		}

		public bool IsContinuousLossPositionsCountChecked
		{
			get
			{
				return ViewModel.IsContinuousLossPositionsCountChecked;
			}
			set
			{
				ViewModel.IsContinuousLossPositionsCountChecked = value;
			}
		}

		public int ContinuousLossPositionsCount
		{
			get
			{
				return ViewModel.ContinuousLossPositionsCount;
			}
			set
			{
				ViewModel.ContinuousLossPositionsCount = value;
			}
		}

		/// <summary>
		/// Profit streaks follow the same split as losses: an amount limit and a positions-count
		/// limit, each switched on or off by its own flag.
		/// </summary>
		public bool IsContinuousProfitChecked
		{
			get
			{
				return ViewModel.IsContinuousProfitChecked;
			}
			set
			{
				ViewModel.IsContinuousProfitChecked = value;
			}
		}

		public int ContinuousProfit
		{
			get
			{
				return ViewModel.ContinuousProfit;
			}
			set
			{
				ViewModel.ContinuousProfit = value;
			}
		}

		public bool IsContinuousProfitPositionsCountChecked
		{
			get
			{
				return ViewModel.IsContinuousProfitPositionsCountChecked;
			}
			set
			{
				ViewModel.IsContinuousProfitPositionsCountChecked = value;
			}
		}

		public int ContinuousProfitPositionsCount
		{
			get
			{
				return ViewModel.ContinuousProfitPositionsCount;
			}
			set
			{
				ViewModel.ContinuousProfitPositionsCount = value;
			}
		}

		#region GroupDesignerClientScope: the names its callers use
		/// <summary>
		/// Each explicit member forwards to one public property. After the dialog closes, reading
		/// through the interface returns exactly what the view model holds.
		/// </summary>
		int global::Common.UI.GroupDesignerClientScope.UnregisterActivator { get { return MinBalance; } set { MinBalance = value; } }
		int global::Common.UI.GroupDesignerClientScope.QuoteStub { get { return MaxProfit; } set { MaxProfit = value; } }
		int global::Common.UI.GroupDesignerClientScope.ListComponent { get { return MinMargin; } set { MinMargin = value; } }
		int global::Common.UI.GroupDesignerClientScope.DeployClient { get { return MaxDrawdown; } set { MaxDrawdown = value; } }
		int global::Common.UI.GroupDesignerClientScope.UpdateDirectory { get { return ContinuousLoss; } set { ContinuousLoss = value; } }
		int global::Common.UI.GroupDesignerClientScope.RemoveServer { get { return ContinuousLossPositionsCount; } set { ContinuousLossPositionsCount = value; } }
		int global::Common.UI.GroupDesignerClientScope.PrintFunction { get { return ContinuousProfit; } set { ContinuousProfit = value; } }
		int global::Common.UI.GroupDesignerClientScope.ProcessPage { get { return ContinuousProfitPositionsCount; } set { ContinuousProfitPositionsCount = value; } }
		/// <summary>
		/// Here the flags follow the values. Each one is paired with a limit by the property it
		/// forwards to, not by where it sits in this list.
		/// </summary>
		bool global::Common.UI.GroupDesignerClientScope.EditClient { get { return IsMinBalanceChecked; } set { IsMinBalanceChecked = value; } }
		bool global::Common.UI.GroupDesignerClientScope.SplitAspect { get { return IsMaxProfitChecked; } set { IsMaxProfitChecked = value; } }
		bool global::Common.UI.GroupDesignerClientScope.CloseContext { get { return IsMinMarginChecked; } set { IsMinMarginChecked = value; } }
		bool global::Common.UI.GroupDesignerClientScope.QuotePackage { get { return IsMaxDrawdownChecked; } set { IsMaxDrawdownChecked = value; } }
		bool global::Common.UI.GroupDesignerClientScope.ReplaceTextFile { get { return IsContinuousLossChecked; } set { IsContinuousLossChecked = value; } }
		bool global::Common.UI.GroupDesignerClientScope.PublishBookmark { get { return IsContinuousLossPositionsCountChecked; } set { IsContinuousLossPositionsCountChecked = value; } }
		bool global::Common.UI.GroupDesignerClientScope.ListToolbox { get { return IsContinuousProfitChecked; } set { IsContinuousProfitChecked = value; } }
		bool global::Common.UI.GroupDesignerClientScope.PublishXmlFile { get { return IsContinuousProfitPositionsCountChecked; } set { IsContinuousProfitPositionsCountChecked = value; } }
		#endregion
	}
}
