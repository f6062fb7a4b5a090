/*
 * Stores user preferences as name/value text rows in the client database and exposes them as typed
 * members. Every read goes through GetSetting, which yields null for a missing name; each getter
 * then supplies its own fallback, such as -1, Guid.Empty, false, a path under the Personal folder
 * or a keyed default string. Writes are upserts: update first, then insert when no row changed,
 * either on a given connection or as work queued through Model.TaskContinuations.SortProcess with
 * its own connection. Indicator lists travel as XML through one shared serializer. The generic
 * repository methods throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlServerCe;
using System.Threading.Tasks;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Model;
using Model.Client;
using GarsaVik.Model;
using GarsaVik.Client.DataLayer;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Client.DataLayer.DTO;


namespace Client.DataLayer
{
	internal sealed class UserSettingsRepository : DataLayerRepositoryBase, Model.Client.IUserSettingsRepository, Model.MethodOptionsFunctionType<Model.Client.UserSettingsEntity>, Model.PageResolverFunctionType<Model.Client.UserSettingsEntity>
	{
		/// <summary>
		/// A single serializer for the IndicatorState list, built once and shared by
		/// SerializeIndicators and DeserializeIndicators, so both directions use the same type
		/// mapping.
		/// </summary>
		private static readonly XmlSerializer indicatorsSerializer = OptionsStreamTreeNodeEditor.FreeDatabase(FunctionSettingsTreeNodeEditor.FreeDatabase(typeof(List<GarsaVik.Model.Client.DataAccess.IndicatorState>).TypeHandle));
		private const string lastTimestampBarsBidName = "LastTimestampBarsBid";
		private const string lastTimestampBarsAskName = "LastTimestampBarsAsk";
		private const string userSettingsName = "UserSettings";
		private const string isShowDefaultDialogName = "IsShowDefaultDialog";
		private const string isShowSaveDialogName = "IsShowSaveDialog";
		private const string orderWindowLocationName = "OrderWindowLocationProp";
		private const string tradeAccountName = "TradeAccount";
		private const string lastReportsPathName = "LastReportsPath";
		private const string favoriteIndicatorsName = "FavoriteIndicators";
		private const string stoplossWarningShownName = "AtsIpaStoplossWarningShownd";
		private const string testingDefaultTabClosedName = "TestingDefaultTabWasClosed";
		private const string upgradeXmlName = "UpgradeXML";

		public UserSettingsRepository(IDbConnectionFactory options, Model.IEventManager context) : base(options, context)
		{
		}

		/// <summary>
		/// Opens a client connection, reads on it, and passes it to
		/// NodeAttributeTreeNodeEditor.FreeDatabase in finally, so the release runs even when the
		/// query throws.
		/// </summary>
		private static string GetSetting(string name, IDbConnectionFactory options)
		{
			IDbConnection connection = options.ReduceAssistant(DataBaseType.Client);
			try
			{
				return UserSettingsRepository.GetSetting(name, connection);
			}
			finally
			{
				if (connection != null)
				{
					NodeAttributeTreeNodeEditor.FreeDatabase(connection);
				}
			}
		}

		/// <summary>
		/// Materialises all values for name into a list. Element 0 is returned only when
		/// PartitionTypeTreeNodeEditor.FreeDatabase gives 1 for that list; any other outcome yields
		/// null, which the members below treat as not stored or pass on.
		/// </summary>
		internal static string GetSetting(string name, IDbConnection connection)
		{
			GetSettingQuery query = SettingsQueryFactory.PublishProject();
			List<string> values = Enumerable.ToList<string>(SqlQueryExtensions.FreeDatabase<string>(connection, query.FreeComponent(name), null, true, default(int?), default(CommandType?)));
			if (PartitionTypeTreeNodeEditor.FreeDatabase(values) == 1)
			{
				return BitmapSetTreeNodeEditor.FreeDatabase(values, 0);
			}
			return null;
		}

		/// <summary>
		/// The arguments are copied into a SaveSettingWork, whose Run opens its own connection and
		/// performs the upsert. The Task stays in a local and is not returned, so callers cannot
		/// wait for this write or observe its errors.
		/// </summary>
		private static void SaveSetting(string name, string value, IDbConnectionFactory options)
		{
			UserSettingsRepository.SaveSettingWork work = new UserSettingsRepository.SaveSettingWork();
			work.name = name;
			work.value = value;
			work.options = options;
			Task task = Model.TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), new Action(work.Run));
		}

		/// <summary>
		/// The update runs first, and the insert follows only when the update reports 0 affected
		/// rows. Example: the first save of a new name updates 0 rows and inserts one; each later
		/// save finds that row, updates it and returns.
		/// </summary>
		internal static void SaveSetting(string name, string value, IDbConnection connection)
		{
			UpdateSettingQuery update = SettingsQueryFactory.SearchStream();
			int affected = SqlQueryExtensions.ClearSymbol(connection, update.FreeDatabase(name, value), null, true, default(int?), default(CommandType?));
			if (affected != 0)
			{
				return;
			}
			InsertSettingQuery insert = SettingsQueryFactory.ResolveAddin();
			SqlQueryExtensions.ClearSymbol(connection, insert.FreeDatabase(name, value), null, true, default(int?), default(CommandType?));
		}

		/// <summary>
		/// Same queued upsert, but it goes through ExecuteTextSettingCommand so a long value is bound as NText.
		/// </summary>
		internal static void SaveTextSetting(string name, string value, IDbConnectionFactory options)
		{
			UserSettingsRepository.SaveTextSettingWork work = new UserSettingsRepository.SaveTextSettingWork();
			work.name = name;
			work.value = value;
			work.options = options;
			Model.TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), new Action(work.Run));
		}

		/// <summary>
		/// Uses the same statement text as UpdateSettingQuery but binds through
		/// ExecuteTextSettingCommand. SaveTextSettingWork uses the returned count to decide whether
		/// the insert runs.
		/// </summary>
		internal static int UpdateTextSetting(string name, string value, IDbConnection connection)
		{
			return UserSettingsRepository.ExecuteTextSettingCommand(name, value, connection, PackageEditorTreeNodeEditor.FreeDatabase(9383));
		}

		/// <summary>
		/// Builds the command by hand, so each parameter gets an explicit SqlDbType. The parameter
		/// names come from keyed strings and must match the placeholders in commandText, which is
		/// either the update text or the insert text. Callers read the result of
		/// TemplateConverterTreeNodeEditor.FreeDatabase as the affected row count.
		/// </summary>
		internal static int ExecuteTextSettingCommand(string name, string value, IDbConnection connection, string commandText)
		{
			SqlCeParameter nameParameter = ComponentEditorTreeNodeEditor.FreeDatabase(PackageEditorTreeNodeEditor.FreeDatabase(9996), SqlDbType.NVarChar);
			FileResolverTreeNodeEditor.FreeDatabase(nameParameter, name);
			SqlCeParameter valueParameter = ComponentEditorTreeNodeEditor.FreeDatabase(PackageEditorTreeNodeEditor.FreeDatabase(10013), SqlDbType.NText);
			FileResolverTreeNodeEditor.FreeDatabase(valueParameter, value);
			SqlCeParameter[] parameters = new SqlCeParameter[] { nameParameter, valueParameter };
			IDbCommand command = XmlFileServiceTreeNodeEditor.FreeDatabase(connection);
			OptionsSettingsTreeNodeEditor.FreeDatabase(command, commandText);
			foreach (SqlCeParameter parameter in parameters)
			{
				ProjectLoaderTreeNodeEditor.FreeDatabase(RegistryEditorTreeNodeEditor.FreeDatabase(command), parameter);
			}
			return TemplateConverterTreeNodeEditor.FreeDatabase(command);
		}

		/// <summary>
		/// Throws the exception built by MemoryServiceTreeNodeEditor.FreeDatabase, as Update,
		/// Remove, FindBy and FindAll also do. Settings are reached only through the named members.
		/// </summary>
		public void Add(Model.Client.UserSettingsEntity item)
		{
			throw MemoryServiceTreeNodeEditor.FreeDatabase();
		}

		public void Update(Model.Client.UserSettingsEntity item)
		{
			throw MemoryServiceTreeNodeEditor.FreeDatabase();
		}

		public void Remove(Model.Client.UserSettingsEntity item)
		{
			throw MemoryServiceTreeNodeEditor.FreeDatabase();
		}

		public Model.Client.UserSettingsEntity FindBy(Guid key)
		{
			throw MemoryServiceTreeNodeEditor.FreeDatabase();
		}

		public IEnumerable<Model.Client.UserSettingsEntity> FindAll()
		{
			throw MemoryServiceTreeNodeEditor.FreeDatabase();
		}

		/// <summary>
		/// Bid selects one key and every other PriceType selects the other, the same split
		/// ClearBuilder uses, so each side reads back what was saved for it. A missing row returns
		/// -1 without parsing.
		/// </summary>
		public long DisconnectFunction(PriceType priceType)
		{
			string key = (priceType == PriceType.Bid) ? PackageEditorTreeNodeEditor.FreeDatabase(10065) : PackageEditorTreeNodeEditor.FreeDatabase(10024);
			string stored = UserSettingsRepository.GetSetting(key, this.versionList);
			if (stored == null)
			{
				return -1L;
			}
			return MenuItemStackTreeNodeEditor.FreeDatabase(stored);
		}

		/// <summary>
		/// SaveTimestampWork captures the key, the timestamp and this repository. Unlike the
		/// private SaveSetting, this method returns the Task that runs the work.
		/// </summary>
		public Task ClearBuilder(PriceType priceType, long timestamp)
		{
			UserSettingsRepository.SaveTimestampWork work = new UserSettingsRepository.SaveTimestampWork();
			work.timestamp = timestamp;
			work.owner = this;
			string key;
			if (priceType != PriceType.Bid)
			{
				key = PackageEditorTreeNodeEditor.FreeDatabase(10024);
			}
			else
			{
				key = PackageEditorTreeNodeEditor.FreeDatabase(10065);
			}
			work.key = key;
			return Model.TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), new Action(work.Run));
		}

		/// <summary>
		/// A missing row gives Guid.Empty; otherwise CommandTreeNodeEditor parses the text. The
		/// setter stores Guid.ToString(), which is the default hyphenated form.
		/// </summary>
		public Guid OpenAction
		{
			get
			{
				string stored = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10106), this.versionList);
				if (stored != null)
				{
					return CommandTreeNodeEditor.FreeDatabase(stored);
				}
				return Guid.Empty;
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10106), value.ToString(), this.versionList);
			}
		}

		/// <summary>
		/// When no row exists, false is written as the default. stored is not refreshed after that
		/// write, so the check below still sees null on the same call. A stored value is parsed
		/// only when ProjectListTreeNodeEditor.FreeDatabase(stored) is false; otherwise the result
		/// is false.
		/// </summary>
		private bool ReadFlagOrStoreDefault()
		{
			string stored = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10131), this.versionList);
			if (stored == null)
			{
				string key = PackageEditorTreeNodeEditor.FreeDatabase(10131);
				bool defaultValue = false;
				UserSettingsRepository.SaveSetting(key, ConditionSerializerTreeNodeEditor.FreeDatabase(ref defaultValue), this.versionList);
			}
			if (!ProjectListTreeNodeEditor.FreeDatabase(stored))
			{
				return BuilderCollectionTreeNodeEditor.FreeDatabase(stored);
			}
			return false;
		}

		public bool ExtractProcess
		{
			get
			{
				return this.ReadFlagOrStoreDefault();
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10131), ConditionSerializerTreeNodeEditor.FreeDatabase(ref value), this.versionList);
			}
		}

		/// <summary>
		/// A missing path falls back to a keyed name joined to the Personal special folder through
		/// DeviceInvokerTreeNodeEditor. The fallback is returned but not written back.
		/// </summary>
		public string ListTextFile
		{
			get
			{
				string stored = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10152), this.versionList);
				string path = stored;
				if (stored == null)
				{
					path = DeviceInvokerTreeNodeEditor.FreeDatabase(DeploymentStackTreeNodeEditor.FreeDatabase(Environment.SpecialFolder.Personal), PackageEditorTreeNodeEditor.FreeDatabase(10183));
				}
				return path;
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10152), value, this.versionList);
			}
		}

		/// <summary>
		/// Plain text setting with no fallback, so a missing row returns null to the caller;
		/// CloseEditor behaves the same way under its own key.
		/// </summary>
		public string BuildDialog
		{
			get
			{
				return UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10232), this.versionList);
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10232), value, this.versionList);
			}
		}

		public string CloseEditor
		{
			get
			{
				return UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10279), this.versionList);
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10279), value, this.versionList);
			}
		}

		/// <summary>
		/// A missing row falls back to a keyed default text before DatabaseTokenTreeNodeEditor
		/// parses it, and that default is not written back. ChangeActivator shares this default
		/// key, while UnregisterActivator uses another.
		/// </summary>
		public bool CloseAction
		{
			get
			{
				string stored = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10304), this.versionList);
				if (stored == null)
				{
					stored = PackageEditorTreeNodeEditor.FreeDatabase(10343);
				}
				return DatabaseTokenTreeNodeEditor.FreeDatabase(stored);
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10304), ConditionSerializerTreeNodeEditor.FreeDatabase(ref value), this.versionList);
			}
		}

		public bool ChangeActivator
		{
			get
			{
				string stored = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10352), this.versionList);
				if (stored == null)
				{
					stored = PackageEditorTreeNodeEditor.FreeDatabase(10343);
				}
				return DatabaseTokenTreeNodeEditor.FreeDatabase(stored);
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10352), ConditionSerializerTreeNodeEditor.FreeDatabase(ref value), this.versionList);
			}
		}

		public bool UnregisterActivator
		{
			get
			{
				string stored = UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10385), this.versionList);
				if (stored == null)
				{
					stored = PackageEditorTreeNodeEditor.FreeDatabase(10438);
				}
				return DatabaseTokenTreeNodeEditor.FreeDatabase(stored);
			}
			set
			{
				UserSettingsRepository.SaveSetting(PackageEditorTreeNodeEditor.FreeDatabase(10385), ConditionSerializerTreeNodeEditor.FreeDatabase(ref value), this.versionList);
			}
		}

		/// <summary>
		/// The getter turns a missing row into FileSiteTreeNodeEditor's result and unreadable XML
		/// into null. The setter serializes the list and writes it through SaveTextSetting.
		/// </summary>
		public List<GarsaVik.Model.Client.DataAccess.IndicatorState> QuoteStub
		{
			get
			{
				return UserSettingsRepository.DeserializeIndicators(UserSettingsRepository.GetSetting(PackageEditorTreeNodeEditor.FreeDatabase(10449), this.versionList));
			}
			set
			{
				UserSettingsRepository.SaveTextSetting(PackageEditorTreeNodeEditor.FreeDatabase(10449), UserSettingsRepository.SerializeIndicators(value), this.versionList);
			}
		}

		/// <summary>
		/// The key is formatted from a keyed template and the id. A missing row and text that
		/// FileScopeTreeNodeEditor cannot parse both give false; only a parsed value is returned.
		/// </summary>
		public bool ListComponent(Guid id)
		{
			string stored = UserSettingsRepository.GetSetting(OutlineAttributeTreeNodeEditor.FreeDatabase(PackageEditorTreeNodeEditor.FreeDatabase(10486), (object)id), this.versionList);
			if (stored == null)
			{
				return false;
			}
			bool parsed = false;
			bool result = FileScopeTreeNodeEditor.FreeDatabase(stored, ref parsed);
			if (parsed)
			{
				return result;
			}
			return false;
		}

		/// <summary>
		/// Queues SaveFlagWork to store true under the per-id key that ListComponent reads, and
		/// returns its Task. Nothing in this class stores false for that key.
		/// </summary>
		public Task DeployClient(Guid id)
		{
			UserSettingsRepository.SaveFlagWork work = new UserSettingsRepository.SaveFlagWork();
			work.id = id;
			work.owner = this;
			return Model.TaskContinuations.SortProcess(ImageScopeTreeNodeEditor.FreeDatabase(), new Action(work.Run));
		}

		/// <summary>
		/// Serializes into a memory stream, then turns the stream contents into text using the
		/// object from ComponentServiceTreeNodeEditor.FreeDatabase(), which DeserializeIndicators
		/// uses in reverse. Any exception yields string.Empty, and the QuoteStub setter then stores
		/// that.
		/// </summary>
		private static string SerializeIndicators(List<GarsaVik.Model.Client.DataAccess.IndicatorState> indicators)
		{
			try
			{
				MemoryStream stream = StoreTokenTreeNodeEditor.FreeDatabase();
				try
				{
					NodeDictionaryTreeNodeEditor.FreeDatabase(UserSettingsRepository.indicatorsSerializer, stream, indicators);
					return MethodTableTreeNodeEditor.FreeDatabase(ComponentServiceTreeNodeEditor.FreeDatabase(), ActionTreeTreeNodeEditor.FreeDatabase(stream));
				}
				finally
				{
					if (stream != null)
					{
						NodeAttributeTreeNodeEditor.FreeDatabase(stream);
					}
				}
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Null input means no row and returns FileSiteTreeNodeEditor.FreeDatabase(). Otherwise the
		/// text goes back into a stream read by an XmlReader, and both are released in nested
		/// finally blocks. Stored empty text takes this parse path, not the null branch. Any
		/// exception returns null.
		/// </summary>
		private static List<GarsaVik.Model.Client.DataAccess.IndicatorState> DeserializeIndicators(string xml)
		{
			if (xml == null)
			{
				return FileSiteTreeNodeEditor.FreeDatabase();
			}
			try
			{
				MemoryStream stream = ResourceHelperTreeNodeEditor.FreeDatabase(BuilderFactoryTreeNodeEditor.FreeDatabase(ComponentServiceTreeNodeEditor.FreeDatabase(), xml));
				try
				{
					XmlReader reader = SolutionTreeNodeEditor.FreeDatabase(stream);
					try
					{
						return NodeDesignerTreeNodeEditor.FreeDatabase(UserSettingsRepository.indicatorsSerializer, reader) as List<GarsaVik.Model.Client.DataAccess.IndicatorState>;
					}
					finally
					{
						if (reader != null)
						{
							NodeAttributeTreeNodeEditor.FreeDatabase(reader);
						}
					}
				}
				finally
				{
					if (stream != null)
					{
						NodeAttributeTreeNodeEditor.FreeDatabase(stream);
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Holds the arguments of a queued SaveSetting for use on the task; the fields are filled
		/// before Run is queued. Run opens a client connection, performs the upsert and releases
		/// the connection in finally.
		/// </summary>
		private sealed class SaveSettingWork
		{
			public string name;

			public string value;

			public IDbConnectionFactory options;

			public SaveSettingWork()
			{
			}

			public void Run()
			{
				IDbConnection connection = options.ReduceAssistant(DataBaseType.Client);
				try
				{
					UserSettingsRepository.SaveSetting(name, value, connection);
				}
				finally
				{
					if (connection != null)
					{
						NodeAttributeTreeNodeEditor.FreeDatabase(connection);
					}
				}
			}
		}

		/// <summary>
		/// Queued text upsert: the typed update runs first, and the insert text goes through the
		/// same helper only when 0 rows changed. The connection is released in finally either way.
		/// </summary>
		private sealed class SaveTextSettingWork
		{
			public string name;

			public string value;

			public IDbConnectionFactory options;

			public SaveTextSettingWork()
			{
			}

			public void Run()
			{
				IDbConnection connection = options.ReduceAssistant(DataBaseType.Client);
				try
				{
					int affected = UserSettingsRepository.UpdateTextSetting(name, value, connection);
					if (affected != 0)
					{
						return;
					}
					UserSettingsRepository.ExecuteTextSettingCommand(name, value, connection, PackageEditorTreeNodeEditor.FreeDatabase(14293));
				}
				finally
				{
					if (connection != null)
					{
						NodeAttributeTreeNodeEditor.FreeDatabase(connection);
					}
				}
			}
		}

		/// <summary>
		/// Captured for ClearBuilder. Run formats the timestamp together with
		/// DirectoryListTreeNodeEditor.FreeDatabase() and saves it through the owner's versionList.
		/// </summary>
		private sealed class SaveTimestampWork
		{
			public string key;

			public UserSettingsRepository owner;

			public long timestamp;

			public SaveTimestampWork()
			{
			}

			public void Run()
			{
				UserSettingsRepository.SaveSetting(key, PaneStackTreeNodeEditor.FreeDatabase(ref timestamp, DirectoryListTreeNodeEditor.FreeDatabase()), owner.versionList);
			}
		}

		/// <summary>
		/// Captured for DeployClient. Run rebuilds the same per-id key that ListComponent uses and
		/// saves the formatted true value.
		/// </summary>
		private sealed class SaveFlagWork
		{
			public UserSettingsRepository owner;

			public Guid id;

			public SaveFlagWork()
			{
			}

			public void Run()
			{
				string key = OutlineAttributeTreeNodeEditor.FreeDatabase(PackageEditorTreeNodeEditor.FreeDatabase(10486), (object)id);
				bool flag = true;
				UserSettingsRepository.SaveSetting(key, ConditionSerializerTreeNodeEditor.FreeDatabase(ref flag), owner.versionList);
			}
		}
	}
}
