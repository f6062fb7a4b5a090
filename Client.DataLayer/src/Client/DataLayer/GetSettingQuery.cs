/*
 * Builds the lookup SqlQuery for one setting name, bound through PropertyParameters.
 * UserSettingsRepository.GetSetting runs it and reads the returned values.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class GetSettingQuery
	{
		public GetSettingQuery()
		{
		}

		public SqlQuery FreeComponent(string name)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(9251), new PropertyParameters<string>(name));
		}
	}
}
