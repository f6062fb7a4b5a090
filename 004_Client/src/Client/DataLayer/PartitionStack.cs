namespace Client.DataLayer
{
	/// <summary>
	/// Builds a query with no parameters.
	/// </summary>
	internal sealed class PartitionStack
	{
		public PathStack FreeComponent()
		{
			return new PathStack("DELETE Bars");
		}
	}
}
