/*
 * Builds a statement that deletes every row of Bars.
 */
namespace Client.DataLayer
{
	internal sealed class PartitionStack
	{
		public SqlQuery FreeComponent()
		{
			// There is no WHERE clause, so the whole table is emptied.
			return new SqlQuery("DELETE Bars");
		}
	}
}
