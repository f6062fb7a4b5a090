namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
	public interface IChartDataItem
	{
		/// <summary>
		/// Argument is typed object; Value and Value2 are decimals.
		/// </summary>
		object Argument { get; set; }

		decimal Value { get; set; }

		decimal Value2 { get; set; }

		/// <summary>
		/// Непосредственно данные, которые отображаются в тултипе.
		/// </summary>
		object ToolTip { get; set; }
	}
}
