using System.Configuration;
using Common.Tools;

namespace GarsaVik.Common.Tools.Configuration
{
    /// <summary>
    /// Конфигурация библиотеки общих функций
    /// </summary>
    public class CommonConfigurationSection : ConfigurationSection
    {
		/// <summary>
		/// Инициализирует новый экземпляр класса CommonConfigurationSection
		/// </summary>
        public CommonConfigurationSection()
        { }

		/// <summary>
		/// Конечная точка подключения к бизнес-сервису
		/// </summary>
		[ ConfigurationProperty( "BusinessServiceEndpoint", IsRequired = false ) ]
		public string BusinessServiceEndpoint
		{
			get
			{
				// Every property reads and writes through an indexer key built at run time, and it
				// has to equal the name given in its ConfigurationProperty attribute, or the value
				// from the config file is not the one returned.
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(3830) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(3830) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления историей
		/// </summary>
		[ ConfigurationProperty( "HistoryServiceManagmentEndpoint", IsRequired = false ) ]
		public string HistoryServiceManagmentEndpoint
		{
			get
			{
				// As with the other endpoints, the property is optional and returns null or the
				// declared default when the config file leaves it out.
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(3877) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(3877) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису конфигурации сервера
		/// </summary>
		[ ConfigurationProperty( "ServerConfigurationEndpoint", IsRequired = false ) ]
		public string ServerConfigurationEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(3940) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(3940) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису доступа к контракту
		/// </summary>
		[ ConfigurationProperty( "FreeAccessContractEndpoint", IsRequired = false ) ]
		public string FreeAccessContractEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(3995) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(3995) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Metadata
		/// </summary>
		[ ConfigurationProperty( "MetadataManagementEndpoint", IsRequired = false ) ]
		public string MetadataManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4048) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4048) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Объединение прав (Role)
		/// </summary>
		[ ConfigurationProperty( "RolesManagementEndpoint", IsRequired = false ) ]
		public string RolesManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4101) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4101) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Счет (Account)
		/// </summary>
		[ ConfigurationProperty( "AccountsManagementEndpoint", IsRequired = false ) ]
		public string AccountsManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4148) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4148) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Пользователи
		/// </summary>
		[ ConfigurationProperty( "UserManagementEndpoint", IsRequired = false ) ]
		public string UserManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4201) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4201) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Валюта
		/// </summary>
		[ ConfigurationProperty( "CurrenciesManagementEndpoint", IsRequired = false ) ]
		public string CurrenciesManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4246) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4246) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Перевод денежных средств
		/// </summary>
		[ ConfigurationProperty( "MoneyTransferManagementEndpoint", IsRequired = false ) ]
		public string MoneyTransferManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4303) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4303) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Тик
		/// </summary>
		[ ConfigurationProperty( "TickServiceManagementEndpoint", IsRequired = false ) ]
		public string TickServiceManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4366) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4366) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Пользователи Ограниченного Доступа
		/// </summary>
		[ ConfigurationProperty( "RestrictedUserManagementEndpoint", IsRequired = false ) ]
		public string RestrictedUserManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4425) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4425) ] = value;
			}
		}

		/// <summary>
		/// Конечная точка подключения к сервису управления сущностью Перевод денежных средств c правами Ограниченного Доступа
		/// </summary>
		[ ConfigurationProperty( "RestrictedMoneyTransferManagementEndpoint", IsRequired = false ) ]
		public string RestrictedMoneyTransferManagementEndpoint
		{
			get
			{
				return ( ( string ) this[ StoreConverterClientScope.FreeDatabase(4490) ] );
			}
			set
			{
				this[ StoreConverterClientScope.FreeDatabase(4490) ] = value;
			}
		}
    } // CommonConfigurationSection
} // GarsaVik.Common.Tools.Configuration
