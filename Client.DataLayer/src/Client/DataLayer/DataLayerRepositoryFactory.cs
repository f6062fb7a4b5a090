using System.ComponentModel.Composition;
using Model;
using Model.Client;

namespace Client.DataLayer
{
	/// <summary>
	/// Exported through MEF under ConditionAttributeFunctionType so the host can discover it.
	/// </summary>
	[Export(typeof(ConditionAttributeFunctionType))]
	public sealed class DataLayerRepositoryFactory : RepositoryFactoryBase
	{
		public DataLayerRepositoryFactory(IDbConnectionFactory options, IEventManager context)
			: base(options, context)
		{
			RegisterRepositories(options);
		}

		/// <summary>
		/// Registers each repository against its interface type at construction, before any
		/// CreateRepository request.
		/// </summary>
		private void RegisterRepositories(IDbConnectionFactory options)
		{
			this.registeredRepositories.FreeDatabase(typeof(XmlFileAttributeFunctionType), new InstrumentRepository(options, domainEventService));
			this.registeredRepositories.FreeDatabase(typeof(IClientTradeAccountRepository), new ClientAccountRepository(options, domainEventService));
			this.registeredRepositories.FreeDatabase(typeof(IUserSettingsRepository), new UserSettingsRepository(options, domainEventService));
			this.registeredRepositories.FreeDatabase(typeof(IToolsStyleRepository), new ToolStyleRepository(options, domainEventService));
			this.registeredRepositories.FreeDatabase(typeof(IChartsRepository), new ChartsRepository(options, domainEventService));
		}

		/// <summary>
		/// Only IBarCacheRepository is built on demand; every other requested type yields
		/// default, which is null for reference types.
		/// </summary>
		protected override TService CreateRepository<TService, TImplementation>()
		{
			var type = typeof(TService);
			if (type == typeof(IBarCacheRepository))
			{
				// A new BarCacheRepository is created and registered on every request for this type.
				var repository = new BarCacheRepository(this.dbConnectionFactory, domainEventService);
				this.registeredRepositories.FreeDatabase(typeof(IBarCacheRepository), repository);
				return repository as TService;
			}

			return default(TService);
		}
	}
}
