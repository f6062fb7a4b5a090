using System;

namespace Client.DataLayer
{
	/// <summary>
	/// Builds the query for the trailing stops of one account.
	/// </summary>
	internal sealed class SolutionDictionary
	{
		public PathStack FreeComponent(Guid accountId)
		{
			return new PathStack("SELECT * FROM TrailingStops WHERE AccountId=@AccountId", new
			{
				AccountId = accountId
			});
		}
	}
}
