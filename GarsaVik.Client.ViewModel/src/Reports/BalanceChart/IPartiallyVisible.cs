/*
 * Marks an item whose partial-visibility flag can be read and set.
 */
namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
	public interface IPartiallyVisible
    {
		bool IsPartiallyVisible { get; set; }
    }
}
