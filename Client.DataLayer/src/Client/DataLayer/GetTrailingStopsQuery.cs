using System;

namespace Client.DataLayer
{
	/// <summary>
	/// Builds the query for the trailing stops of one account.
	/// </summary>
	internal sealed class GetTrailingStopsQuery
	{
		public SqlQuery FreeComponent(Guid accountId)
		{
			return new SqlQuery("SELECT * FROM TrailingStops WHERE AccountId=@AccountId", new
			{
				AccountId = accountId
			});
		}
	}
}
