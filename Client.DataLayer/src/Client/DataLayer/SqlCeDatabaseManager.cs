/*
 * Sets up and updates SQL Server Compact database files under the user's roaming AppData folder.
 * There is one base database, which the constructor opens, and one user database for each folder
 * name passed in later. The constructor first moves or copies older database files aside, then
 * creates or alters the base database from embedded script resources. For each user folder,
 * callers run InitializeUserDatabase, OpenQueue and CompleteDatabaseUpdate in that order, because
 * each later step reads the user connection string or the update flag stored by an earlier one.
 * Scripts are read from resource sets, turned into ScriptEntry objects by parsing each resource
 * key, and handed to the DBScriptExecutor library to run.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Data.Common;
using GarsaVik.InterfaceWpf;
using GarsaVik.Client.DataLayer;
using GarsaVik.DBScriptExecutor;
using Client.ProgramSettings;
using NLog;

namespace Client.DataLayer
{
	/// <summary>
	/// Hands out open connections to the base database or, once a user database has been
	/// initialized, to the user database. All connection strings and the update flag are kept in
	/// instance fields.
	/// </summary>
	public sealed class SqlCeDatabaseManager : IDbConnectionFactory
	{
		public const string versionList = "GarsaVikClientDatabase.sdf";
		public const string previousOutput = "Settings.xml";
		public const string logDisposed = "StateMain.xml";
		private const string @lock = "GarsaVikClientBase.sdf";
		private const string childLog = "Temp";
		/// <summary>
		/// Connection string of the base database, built in the constructor from the settings'
		/// DatabaseFileName. ReduceAssistant uses it for DataBaseType.Base.
		/// </summary>
		private readonly string messageToken;
		/// <summary>
		/// Connection string of the user database. It is null until InitializeUserDatabase runs, so
		/// ReduceAssistant(Client), UnregisterWindow and the update scripts all depend on that
		/// call.
		/// </summary>
		private string reasonLength;
		/// <summary>
		/// File path of the user database. CreateOrUpgradeDatabase checks it to choose between
		/// Create and Alter mode.
		/// </summary>
		private string previousAddress;
		/// <summary>
		/// Result of the last OpenQueue call. CompleteDatabaseUpdate runs its extra update scripts
		/// only when this is true.
		/// </summary>
		private bool messagePosition;
		private readonly string urlToken;
		private readonly IDbConnection propStoreEnabled;
		/// <summary>
		/// Guids read from the database at urlToken that the caller's list did not contain.
		/// ExtractMethod adds them, and the list is never cleared, so entries accumulate across
		/// OpenQueue calls.
		/// </summary>
		private readonly List<Guid> optionsInstance = new List<Guid>();

		/// <summary>
		/// Инициализация.
		/// </summary>
		public SqlCeDatabaseManager(IProgramSettings versionList)
		{
			// Example: with HomeFolderName "Client" this is %AppData%\Client. Every other path in
			// the class is built under this folder, so it is created first.
			var baseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName);
			if (!Directory.Exists(baseFolder))
			{
				Directory.CreateDirectory(baseFolder);
			}

			// This is not a path to the base database. GarsaVikClientBase.sdf is treated as a
			// folder here, and the client database file inside it is the target. ClientDatabaseExists
			// tests this file, and DeleteOptions uses its folder as the place to put backups.
			urlToken = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName, @"GarsaVikClientBase.sdf", @"GarsaVikClientDatabase.sdf");

			// No folder name is passed, so DataSource is the settings' DatabaseFileName under the
			// home folder.
			var connectionStringBuilder = CreateConnectionStringBuilder(versionList);
			messageToken = connectionStringBuilder.ConnectionString;

			// Old database files must be moved or copied aside before CreateOrUpgradeDatabase. Otherwise
			// CreateOrUpgradeDatabase could find an old file and choose upgrade instead of createdb.
			UncheckPage(versionList, connectionStringBuilder);

			// Uses Create-mode scripts if the base database file is missing, otherwise Alter mode.
			CreateOrUpgradeDatabase(versionList, connectionStringBuilder.ConnectionString, connectionStringBuilder.DataSource, DataBaseType.Base);

			propStoreEnabled = ReduceAssistant(DataBaseType.Base);
		}

		private static readonly Logger rootCaption = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Признак первого запуска.
		/// </summary>
		public bool ClientDatabaseExists
		{
			// This is true once a client database file exists under the GarsaVikClientBase.sdf
			// folder.
			get { return File.Exists(urlToken); }
		}

		/// <summary>
		/// Признак того, что требуется обновить БД.
		/// </summary>
		public bool IsUpdateNeeded
		{
			get { return messagePosition; }
		}

		/// <summary>
		/// Инициализация БД (пользователя).
		/// </summary>
		public void InitializeUserDatabase(IProgramSettings versionList, string previousOutput)
		{
			var connectionStringBuilder = CreateConnectionStringBuilder(versionList, previousOutput);
			reasonLength = connectionStringBuilder.ConnectionString;
			previousAddress = connectionStringBuilder.DataSource;

			// The user database is set up here only when the file at urlToken does not exist.
			// Otherwise CompleteDatabaseUpdate runs the same step later.
			if (!ClientDatabaseExists)
			{
				CreateOrUpgradeDatabase(versionList, reasonLength, previousAddress, DataBaseType.Client);
			}
		}

		/// <summary>
		/// Определить, требуется ли обновить БД.
		/// </summary>
		public bool OpenQueue(IProgramSettings versionList, string previousOutput, IEnumerable<Guid> logDisposed)
		{
			// Returns false whenever the user folder's Temp file already exists. Otherwise it is
			// true only if at least one stored guid appears in logDisposed.
			messagePosition = ExtractAction(logDisposed, versionList, previousOutput);

			if (messagePosition)
			{
				// The data file is copied into the user folder before the update scripts run
				// against reasonLength. InitializeUserDatabase must have been called first so that
				// reasonLength is set.
				CopyControl(versionList, previousOutput);
				// Resource sets are taken for the current UI culture, falling back to parent
				// cultures because tryParents is true.
				var functionScripts = EditActivity(UpdateFunctionScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true));
				var queryScripts = EditActivity(UpdateQueryScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true));
				// Function scripts run before query scripts, both in Alter mode against the user
				// database.
				RunScripts(versionList, reasonLength, functionScripts, DBScriptExecutor.ScriptMode.Alter);
				RunScripts(versionList, reasonLength, queryScripts, DBScriptExecutor.ScriptMode.Alter);

				// удаляем устаревшие guid'ы
				if (optionsInstance.Count() > 0)
					UnregisterWindow(optionsInstance);
			}

			return messagePosition;
		}

		/// <summary>
		/// Завершить обновление БД.
		/// </summary>
		public void CompleteDatabaseUpdate(IProgramSettings versionList)
		{
			if (messagePosition)
			{
				var clientFunctionScripts = EditActivity(ClientFunctionScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true));
				var clientQueryScripts = EditActivity(ClientQueryScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true));

				// For each of the three ControlSystemObjectParams entries, runs its scripts unless
				// the user database's Temp table already holds that name.
				AttachOutline(versionList);
				RunScripts(versionList, reasonLength, clientFunctionScripts, DBScriptExecutor.ScriptMode.Alter); // только для БД Пользователя
				// Query scripts go through SaveStore, which gives the executor an open user
				// connection, instead of through RunScripts.
				SaveStore(reasonLength, clientQueryScripts, DataBaseType.Client);
			}

			// Runs whether or not an update was flagged, so the user database is created or
			// altered with the client query scripts at the end.
			CreateOrUpgradeDatabase(versionList, reasonLength, previousAddress, DataBaseType.Client);
		}

		/// <summary>
		/// Each entry is checked by name on its own, so one entry already being stored does not
		/// stop the other two.
		/// </summary>
		private void AttachOutline(IProgramSettings versionList)
		{
			var resources = ObjectParamsAssemblyResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			WriteFileIfMissing(versionList, DataBaseType.Client, reasonLength, resources, @"Temp", @"ControlSystemObjectParams.dll");


			var resources1 = ObjectParamsSymbolsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			WriteFileIfMissing(versionList, DataBaseType.Client, reasonLength, resources1, @"Temp", @"ControlSystemObjectParams.pdb");

			var resources2 = ObjectParamsConfiguratorResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			WriteFileIfMissing(versionList, DataBaseType.Client, reasonLength, resources2, @"Temp", @"ControlSystemObjectParams.DialogConfigurator.dll");
		}

		/// <summary>
		/// Checks %AppData%\&lt;home&gt;\&lt;folder&gt;\Temp, the same file CopyControl later
		/// creates. If a user database is already in place, no update is reported.
		/// </summary>
		private bool ExtractAction(IEnumerable<Guid> versionList, IProgramSettings previousOutput, string logDisposed)
		{
			// проверяем его признак занятости
			var tempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), previousOutput.HomeFolderName, logDisposed, @"Temp");

			if (!File.Exists(tempFolder))
			{
				// если файл не существует
				return ExtractMethod(versionList);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true if any candidate guid is in versionList, and queues every candidate that is
		/// not in it into optionsInstance. No candidates gives false. Example: candidates {A, B}
		/// and list {A} give true and queue B.
		/// </summary>
		private bool ExtractMethod(IEnumerable<Guid> versionList)
		{
			bool extractMethod = false;
			var possiblyObsoleteGuids = GetObsoleteGuidCandidates();

			foreach (var possiblyObsoleteGuid in possiblyObsoleteGuids)
			{
				// Если в списке клиентов есть используемый guid
				if (versionList.Contains(possiblyObsoleteGuid))
				{
					// то нужно менять БД
					extractMethod = true;
				}
				else
				{
					// иначе нужно удалить устаревший guid (сделаем позже)
					optionsInstance.Add(possiblyObsoleteGuid);
				}
			}

			return extractMethod;
		}

		/// <summary>
		/// Получить набор кандидатов на удаление (возможно не нужных, это проверяет вызывающий метод).
		/// </summary>
		private IEnumerable<Guid> GetObsoleteGuidCandidates()
		{
			var result = new List<Guid>();

			// Opens the file at urlToken directly with a bare Data Source string, not with the
			// base or user connection string.
			using (SqlCeConnection connection = new SqlCeConnection(string.Format(@"Data Source={0}", urlToken)))
			{
				connection.Open();
				
				SqlCeCommand queryCommand = connection.CreateCommand();
				
				var tagValuesGuids = ReadGuids(queryCommand, @"ExpressionScripts");
				result.AddRange(tagValuesGuids);

				var deviceTypesGuids = ReadGuids(queryCommand, @"QueryScripts");
				result.AddRange(deviceTypesGuids);
			}

			// A guid found in both tables appears only once in the result.
			return result.Distinct().ToList();
		}

		/// <summary>
		/// Определить используемые guid'ы по выбранном запросу.
		/// </summary>
		private List<Guid> ReadGuids(IDbCommand versionList, string previousOutput)
		{
			var result = new List<Guid>();

			// The table name is placed into the SQL text itself. Only the two fixed table names
			// from GetObsoleteGuidCandidates are passed in.
			versionList.CommandText = string.Format(@"SELECT DISTINCT [guid] FROM [{0}]", previousOutput);

			var dataToRfid = versionList.ExecuteReader();
			if (dataToRfid != null)
			{
				while (dataToRfid.Read())
				{
					// The cast needs the guid column to hold uniqueidentifier values; a DBNull
					// value throws InvalidCastException.
					result.Add((Guid)dataToRfid[@"guid"]);
				}
			}

			return result.Distinct().ToList();
		}

		/// <summary>
		/// Удалить
		/// </summary>
		private void UnregisterWindow(IEnumerable<Guid> versionList)
		{
			// ReduceAssistant(Client) needs reasonLength, so InitializeUserDatabase must have run first.
			IDbConnection connection = ReduceAssistant(DataBaseType.Client);
			// The connection is disposed even if a DELETE throws. Rows deleted before the failure
			// stay deleted, because no transaction is opened here.
			try
			{
				DeleteGuidRows(connection, @"QueryScripts", versionList);
				DeleteGuidRows(connection, @"ExpressionScripts", versionList);
				DeleteGuidRows(connection, @"Temp", versionList);
			}
			finally
			{
				if (connection != null)
				{
					connection.Dispose();
				}
			}
		}

		private void DeleteGuidRows(IDbConnection versionList, string previousOutput, IEnumerable<Guid> logDisposed)
		{
			// One command is reused. Its parameters are cleared on each pass so only the current
			// @guid is bound, and each guid costs one DELETE.
			var command = versionList.CreateCommand();
			foreach (var invalidGuid in logDisposed)
			{
				command.CommandText = string.Format(@"DELETE FROM [{0}] WHERE [guid] = @guid", previousOutput);
				command.Parameters.Clear();
				var guidParameter = command.CreateParameter();
				guidParameter.ParameterName = @"@guid";
				guidParameter.Value = invalidGuid;
				command.Parameters.Add(guidParameter);
				command.ExecuteNonQuery();
			}
		}

		private static SqlCeConnectionStringBuilder CreateConnectionStringBuilder(IProgramSettings versionList, string previousOutput = null)
		{
			var connectionStringBuilder = new SqlCeConnectionStringBuilder();
			// A non-empty folder name selects <folder>\Temp; null or empty selects
			// DatabaseFileName.
			connectionStringBuilder.DataSource = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName,
				!string.IsNullOrEmpty(previousOutput) ? string.Format(@"{0}\{1}", previousOutput, @"Temp") : versionList.DatabaseFileName);
			// SqlCe units: MaxDatabaseSize is in megabytes and MaxBufferSize is in kilobytes.
			connectionStringBuilder.MaxDatabaseSize = 4090;
			connectionStringBuilder.MaxBufferSize = 5000;

			var version = connectionStringBuilder;
			// Logs the full connection string through the builder's ToString.
			rootCaption.Info(@"ConnectionString: " + version);

			return connectionStringBuilder;
		}

		/// <summary>
		/// The DataBaseType picks base or client query scripts. The ObjectParams symbols entry is
		/// then looked up through the base connection for either type.
		/// </summary>
		private void CreateOrUpgradeDatabase(IProgramSettings versionList, string previousOutput, string logDisposed, DataBaseType @lock)
		{
			var defaultScriptMode = DBScriptExecutor.ScriptMode.Alter;

			// Example: if logDisposed names a missing file, every script runs in Create mode; if
			// the file exists, they stay in Alter mode.
			if (!File.Exists(logDisposed))
			{
				rootCaption.Info(@"Database doesn't exist. Creating new");
				defaultScriptMode = DBScriptExecutor.ScriptMode.Create;
			}

			var resources = @lock == DataBaseType.Base ? BaseQueryScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true) : ClientQueryScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			var baseQueryScripts = EditActivity(resources);
			RunScripts(versionList, previousOutput, baseQueryScripts, defaultScriptMode);

			var baseFunctionScripts = BaseObjectParamsSymbolsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			WriteFileIfMissing(versionList, DataBaseType.Base, previousOutput, baseFunctionScripts, @"Temp", @"ControlSystemObjectParams.pdb");

			rootCaption.Info(@"Database initialized OK.");
		}

		private void WriteFileIfMissing(IProgramSettings versionList, DataBaseType previousOutput, string logDisposed, ResourceSet @lock, string childLog, string rootCaption)
		{
			// The lookup uses the connection chosen by the DataBaseType, while the scripts run
			// against the connection string logDisposed.
			var fileExists = IsFileStored(previousOutput, childLog, rootCaption);
			if (fileExists)
			{
				return;
			}

			var baseFunctionScripts = EditActivity(@lock);
			RunScripts(versionList, logDisposed, baseFunctionScripts, DBScriptExecutor.ScriptMode.Alter);
		}

		public bool IsFileStored(DataBaseType versionList, string previousOutput, string logDisposed)
		{
			// The connection and the command are both disposed on return.
			using (IDbConnection connection = ReduceAssistant(versionList))
			{
				using (var command = connection.CreateCommand())
				{
					// проверяем наличие записи в таблице с именем файла, который мы собираемся записать
					command.CommandText = string.Format(@"SELECT [guid] FROM [{0}] WHERE [name] = @name", previousOutput);
					var nameParameter = command.CreateParameter();
					nameParameter.ParameterName = @"@name";
					nameParameter.Value = logDisposed;
					command.Parameters.Add(nameParameter);
					// ExecuteScalar returns null when no row matches. A matching row with a NULL
					// guid returns DBNull, which still counts as stored.
					var funcInfoGuid = command.ExecuteScalar();

					// если БД уже содержит файл с таким guid'ом, то мы считаем, что он "записан" и не будем перезаписывать
					return funcInfoGuid != null;
				}
			}
		}

		/// <summary>
		/// Accepts any sequence of DictionaryEntry, such as a ResourceSet. Each key carries the
		/// ordering metadata and each value carries the script text.
		/// </summary>
		private static IEnumerable<GarsaVik.DBScriptExecutor.ScriptEntry> EditActivity(IEnumerable versionList)
		{
			var result = new List<GarsaVik.DBScriptExecutor.ScriptEntry>();

			// извлечь метаданные
			foreach (DictionaryEntry dictionaryEntry in versionList)
			{
				int sign, appearanceCount;
				string sortOrder, aspectMap;
				ParseScriptKey((string)dictionaryEntry.Key, out sign, out appearanceCount, out sortOrder, out aspectMap);
				result.Add(new GarsaVik.DBScriptExecutor.ScriptEntry(
					sign,
					appearanceCount,
					sortOrder,
					aspectMap,
					(string)dictionaryEntry.Value,
					@"Дополнительные данные",
					@"Необходимые данные"));
			}
			return result;
		}

		private static void RunScripts(IProgramSettings versionList, string previousOutput, IEnumerable<GarsaVik.DBScriptExecutor.ScriptEntry> logDisposed, DBScriptExecutor.ScriptMode @lock)
		{
			var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName);
			// The provider is named by the string form of the DataProvider enum value.
			var executor = GarsaVik.DBScriptExecutor.ExecutorFactory.Create(previousOutput, DBScriptExecutor.DataProvider.SqlServerCe.ToString());
			// Passes the settings' DatabaseFileName and the home folder along with the scripts and
			// mode; the last argument is false on every call in this class.
			executor.ReduceAssistant(logDisposed, versionList.DatabaseFileName, file, @lock, false);
		}

		private static void ParseScriptKey(string versionList, out int previousOutput, out int logDisposed, out string @lock, out string childLog)
		{
			try
			{
				// Example: key "s_3_1_name" yields 3, 1 and "name". Parts after the fourth are
				// ignored, and the fifth output is always fixed text.
				var inputs = versionList.Split('_');
				previousOutput = Convert.ToInt32(inputs[1]);
				logDisposed = Convert.ToInt32(inputs[2]);
				@lock = inputs[3];
				childLog = @"Временные данные";
			}
			catch(Exception exception)
			{
				// Reached when a key has fewer than four parts or a non-numeric second or third
				// part. The error is logged and rethrown as ExecutorExeption with the original
				// message.
				rootCaption.Error(@"Неверное имя ресурса: " + versionList);
				throw new DBScriptExecutor.ExecutorExeption(exception.Message);
			}
		}

		/// <summary>
		/// Получить открытое соединение с БД (необходимо закрывать самому).
		/// </summary>
		public IDbConnection ReduceAssistant(DataBaseType versionList)
		{
			// The caller owns the returned open connection and must dispose it. For Client,
			// reasonLength must already have been set by InitializeUserDatabase.
			SqlCeConnection connection = new SqlCeConnection(versionList == DataBaseType.Base ? messageToken : reasonLength);
			connection.Open();
			return connection;
		}

		private void UncheckPage(IProgramSettings versionList, DbConnectionStringBuilder previousOutput)
		{
			// Both script lists are built before the file check, so a bad resource key throws even
			// when no old file is found.
			var userQueryScripts = EditActivity(BaseFunctionScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true));
			var userFunctionsScripts = EditActivity(BaseQueryScriptsResources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true));

			// Scripts run only when an old GarsaVikClientDatabase.sdf in the home folder was
			// copied to the backup folder and then moved to DatabaseFileName.
			if (!BatchBuildSelection(versionList, @"GarsaVikClientDatabase.sdf"))
			{
				return;
			}

			RunScripts(versionList, previousOutput.ConnectionString, userQueryScripts, DBScriptExecutor.ScriptMode.Alter);
			SaveStore(previousOutput.ConnectionString, userFunctionsScripts, DataBaseType.Base);
		}

		private bool BatchBuildSelection(IProgramSettings versionList, string previousOutput)
		{
			// Copies the old file rather than moving it, so the File.Move below still finds it in
			// the home folder.
			var result = DeleteOptions(versionList, previousOutput, false);
			if (result)
			{
				if (string.Equals(previousOutput, @"GarsaVikClientDatabase.sdf"))
				{
					File.Move(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName, previousOutput),
						Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName, versionList.DatabaseFileName));
				}
			}

			// готовимся искать файлы БД в папке, "помечая" старые
			bool oldClientDbFileExists = DeleteOptions(versionList, Constants.BackupDirectory, true); // существует старый файл БД пользователя
			// This and the line above move any file named by Constants.BackupDirectory or
			// Constants.DownloadsDirectory from the home folder into the backup folder. The return
			// value comes only from the first call.
			bool oldBaseDbFileExists = DeleteOptions(versionList, Constants.DownloadsDirectory, true); // существует старый файл БД базовый

			return result;
		}

		/// <summary>
		/// Returns true only when the file existed and was moved into the folder holding urlToken
		/// (logDisposed true) or copied there with overwrite (logDisposed false). A missing file
		/// returns false.
		/// </summary>
		private bool DeleteOptions(IProgramSettings versionList, string previousOutput, bool logDisposed = true)
		{
			var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName, previousOutput);

			if (File.Exists(file))
			{
				if (ClientDatabaseExists)
				{
					// When the client database already exists, an old GarsaVikClientDatabase.sdf
					// in the home folder is deleted instead of backed up. False is returned, so
					// UncheckPage runs no scripts.
					if (string.Equals(Path.GetFileName(file), @"GarsaVikClientDatabase.sdf"))
					{
						// Resets attributes such as read-only so that File.Delete does not fail on
						// a read-only file.
						File.SetAttributes(file, FileAttributes.Normal);
						File.Delete(file);
						return false;
					}
				}

				// Backups go into the GarsaVikClientBase.sdf folder. The fallback after ?? is used
				// only if GetDirectoryName returns null.
				var filePath = Path.GetDirectoryName(urlToken) ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName, @"GarsaVikClientBase.sdf");

				string backupFilePath = Path.Combine(filePath, previousOutput);

				if (!Directory.Exists(filePath))
				{
					Directory.CreateDirectory(filePath);
				}

				// File.Move throws if backupFilePath already exists; the copy branch overwrites
				// it.
				if (logDisposed)
				{
					// переносим
					File.Move(file, backupFilePath);
				}
				else
				{
					// копируем
					File.Copy(file, backupFilePath, true);
				}

				return true;
			}

			return false;
		}

		private void CopyControl(IProgramSettings versionList, string previousOutput)
		{
			// Throws when the source file at urlToken is missing, because the user database is
			// made as a copy of it.
			if (string.IsNullOrEmpty(urlToken) || !File.Exists(urlToken))
			{
				// не нашли файл для копирования
				throw new DBScriptExecutor.ExecutorExeption(@"Нет файла с необходимыми данными.");
			}

			var backupFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), versionList.HomeFolderName, previousOutput, @"Temp");
			// An existing user file is left unchanged; only a missing one is copied.
			if (!File.Exists(backupFilePath))
			{
				File.Copy(urlToken, backupFilePath);
			}
		}

		private void SaveStore(string versionList, IEnumerable<GarsaVik.DBScriptExecutor.ScriptEntry> previousOutput, DataBaseType logDisposed)
		{
			// Uses the ScriptExecutorBase method that takes an open connection. The connection
			// opened by ReduceAssistant is passed on and is not disposed in this method.
			var executor = GarsaVik.DBScriptExecutor.ExecutorFactory.Create(versionList, DBScriptExecutor.DataProvider.SqlServerCe.ToString());
			((GarsaVik.DBScriptExecutor.ScriptExecutorBase)executor).UnregisterWindow(ReduceAssistant(logDisposed), previousOutput);
		}
	}
}
