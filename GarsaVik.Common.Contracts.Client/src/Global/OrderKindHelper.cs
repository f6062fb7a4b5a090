namespace GarsaVik.Common.Contracts.Client.Global
{
	/// <summary>
	/// Contains method to convert primitive types to enumerations.
	/// </summary>
	public static class OrderKindHelper
	{
		/// <summary>
		/// Converts lots to order kind according to condition.
		/// </summary>
		/// <param name = "lots">
		/// Number of lots.
		/// </param>
		/// <returns>
		/// <see cref = "OrderKind"/>
		/// </returns>
		public static OrderKind ToOrderKind(this decimal lots)
		{
			// Zero lots counts as Buy; only a strictly negative count gives Sell, so -0.5 is Sell
			// and 0 is Buy.
			return lots < 0 ? OrderKind.Sell : OrderKind.Buy;
		}
	}
}
