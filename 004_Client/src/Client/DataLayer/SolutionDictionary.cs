using System;

namespace Client.DataLayer
{
	/// <summary>
	/// Builds the delete query for a single position id.
	/// </summary>
	internal sealed class SolutionDictionary
	{
		public PathStack FreeComponent(Guid positionId)
		{
			return new PathStack("DELETE TrailingStops WHERE PositionId=@PositionId AND AccountId=@AccountId", new
			{
				PositionId = positionId
			});
		}
	}
}
