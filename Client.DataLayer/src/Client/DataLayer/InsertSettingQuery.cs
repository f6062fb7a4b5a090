/*
 * Builds an insert of one name/value pair into Settings, using an explicit column list.
 */
namespace Client.DataLayer
{
	internal sealed class InsertSettingQuery
	{
		/// <summary>
		/// Public, so other code can reuse the statement text without building a query.
		/// </summary>
		public const string InsertQuery = "INSERT INTO Settings (NameSettings, ValueSettings) VALUES (@Property, @Value)";

		public SqlQuery FreeDatabase(string property, string value)
		{
			return new SqlQuery(InsertQuery, new
			{
				Property = property,
				Value = value
			});
		}
	}
}
