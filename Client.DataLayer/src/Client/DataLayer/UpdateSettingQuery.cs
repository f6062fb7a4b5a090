/*
 * Builds a SqlQuery that binds a setting name and value through PropertyValueParameters.
 * UserSettingsRepository.SaveSetting runs it first and inserts only when it reports no affected
 * rows.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class UpdateSettingQuery
	{
		public const string versionList = "UPDATE Settings SET ValueSettings = @Value WHERE NameSettings = @Property";

		public UpdateSettingQuery()
		{
		}

		public SqlQuery FreeDatabase(string name, string value)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(9383), new PropertyValueParameters<string, string>(name, value));
		}
	}
}
