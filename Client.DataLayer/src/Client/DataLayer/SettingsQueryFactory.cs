/*
 * Static factory for the settings statements used by UserSettingsRepository: ResolveAddin gives
 * the insert fallback, SearchStream the update, and PublishProject the single-name lookup. Each
 * call returns a new instance.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class SettingsQueryFactory : QueryFactoryBase
	{
		public SettingsQueryFactory()
		{
		}

		public static InsertSettingQuery ResolveAddin()
		{
			return new InsertSettingQuery();
		}

		public static UpdateSettingQuery SearchStream()
		{
			return new UpdateSettingQuery();
		}

		public static GetSettingQuery PublishProject()
		{
			return new GetSettingQuery();
		}
	}
}
