namespace Client.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.IO.Packaging;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    using GarsaVik.DTO;
    using GarsaVik.Model.Client.Login.Enums;
    using GarsaVik.Model.Client.Signals;
    using GarsaVik.PP.Infrastructure.External.Contracts;
    using GarsaVik.PP.Infrastructure.External.Contracts.DTO;
    using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
    using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

    using Model.Client;
    using NLog;

    using Proxy.Api.Factory;
    using Proxy.Api.Login;
    using Proxy.Api.Login.DTO;

    /// <summary>
    /// Класс для управления подключением к серверу
    /// </summary>
    internal sealed class LoginFlow : Model.Client.IClientLoginService, Model.Client.IClientSignalService
    {
        /// <summary>
        /// Upper bound on the copy buffer in CopyStream; smaller files get a buffer sized to the
        /// file instead.
        /// </summary>
        private const long DataBufferSize = 4096L;

        private readonly ILoginService loginService;
        private readonly ITradeService tradeService;
        private readonly ProxyWrapperCreator proxyWrapperCreator;
        private readonly Model.IEventManager eventManager;
        private readonly Model.Client.ISystemLog systemLog;
        private readonly Model.Client.IClientTradeAccountRepository accountRepository;
        private readonly GarsaVik.Client.Infrastructure.OperationsDecorator operationsDecorator;
        private readonly GarsaVik.Client.Infrastructure.ErrorLogSender errorLogSender;

        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only the first four dependencies are checked for null. The other four are stored as
        /// given, and the methods that use them fail later if they are null.
        /// </summary>
        public LoginFlow(
            ILoginService loginService,
            ITradeService tradeService,
            ProxyWrapperCreator proxyWrapperCreator,
            Model.IEventManager eventManager,
            Model.Client.ISystemLog systemLog,
            Model.Client.IClientTradeAccountRepository accountRepository,
            GarsaVik.Client.Infrastructure.OperationsDecorator operationsDecorator,
            GarsaVik.Client.Infrastructure.ErrorLogSender errorLogSender)
        {
            if (loginService == null)
            {
                throw new ArgumentNullException(nameof(loginService));
            }

            if (tradeService == null)
            {
                throw new ArgumentNullException(nameof(tradeService));
            }

            if (proxyWrapperCreator == null)
            {
                throw new ArgumentNullException(nameof(proxyWrapperCreator));
            }

            if (eventManager == null)
            {
                throw new ArgumentNullException(nameof(eventManager));
            }

            this.tradeService = tradeService;
            this.loginService = loginService;
            this.proxyWrapperCreator = proxyWrapperCreator;
            this.eventManager = eventManager;
            this.systemLog = systemLog;
            this.accountRepository = accountRepository;
            this.operationsDecorator = operationsDecorator;
            this.errorLogSender = errorLogSender;
        }

        /// <summary>
        /// Делегат, использующийся для широковещательного обновления SessionId
        /// </summary>
        /// <param name="sessionId">Новый sessionId</param>
        internal delegate void SessionIdChangedEventHandler(Guid sessionId);

        /// <summary>
        /// Событие, использующееся для широковещательного обновления SessionId
        /// </summary>
        internal event SessionIdChangedEventHandler SessionIdChanged;

        /// <summary>
        /// Разослать событие нового SessionId всем подписанным на него
        /// </summary>
        /// <param name="sessionId"></param>
        private void OnSessionIdChanged(Guid sessionId)
        {
            // The delegate is copied to a local first, so a subscriber detaching between the null
            // check and the call cannot cause a NullReferenceException.
            var handler = SessionIdChanged;
            if (handler != null)
            {
                handler(sessionId);
            }
        }

        private string deviceId;

        /// <summary>
        /// Id устройства формируется автоматически
        /// </summary>
        /// <value>The device identifier.</value>
        private string DeviceId
        {
            // The id is created once per instance and then reused for every login and error report
            // this instance sends.
            get
            {
                // A Guid in its default string form is 36 characters with hyphens. Taking the
                // first 32 keeps the hyphens and drops the tail, so the value is always exactly 32
                // characters long.
                if (deviceId == null) deviceId = Guid.NewGuid().ToString().Substring(0, 32);
                return deviceId;
            }
        }

        /// <summary>
        /// Получить минимальные рыночные стоп-лоссы для технических счетов IPAMM.
        /// </summary>
        /// <returns>
        /// Коллекция, где ключ – идентификатор финансового инструмента,
        /// а значение – минимальный рыночный стоп-лосс.
        /// </returns>
        private System.Collections.Generic.Dictionary<Guid, int?> GetMinIPammStopLosses()
        {
            // Each InstrumentId must appear only once in the reply. Dictionary.Add throws
            // ArgumentException on a duplicate key.
            var minIPammStopLosses = tradeService.GetMinIPammStopLosses(); // Вызов соответствующей команды API.
            var result = new Dictionary<Guid, int?>();

            foreach (var item in minIPammStopLosses)
            {
                result.Add(item.InstrumentId, item.MinStopLoss);
            }

            return result;
        }

        #region Реализация интерфеса ILoginService

        /// <summary>
        /// Осуществить вход пользователя
        /// </summary>
        /// <param name="userName">Логин пользователя</param>
        /// <param name="hashedPassword">Пароль</param>
        /// <exception cref="WebException">Проблема со связью</exception>
        /// <exception cref="LoginFailedException">Ошибка входа, неправильный логин/пароль.</exception>
        /// <exception cref="AppVersionChangedException">Верcия приложения изменилась клиент требует обновления.</exception>
        public Task<Model.Client.UserProfile> LoginUserExt(string userName, string hashedPassword)
        {
            // Like every Task returned by this class, this task is created but not started. The
            // caller must Start it, or the call never reaches the server.
            return new Task<Model.Client.UserProfile>(() =>
                {
                    var loginResult = loginService.LoginExt // Вызов метода из библиотеки GarsaVik.Proxy.Api.dll
                    (
                        new LoginInfoDto
                        {
                            Login = userName,
                            Password = hashedPassword,
                            DeviceId = DeviceId,
                        }
                    );

                    // The ticket is replaced only after LoginExt returns. If the login throws, the
                    // previous ticket stays in place.
                    proxyWrapperCreator.Ticket = loginResult.Ticket;

                    return new Model.Client.UserProfile(
                        loginResult.Name,
                        loginResult.NameEn,
                        loginResult.SecondName,
                        loginResult.SecondNameEn,
                        loginResult.Email,
                        loginResult.PrivateId,
                        loginResult.UserId);
                });
        }

        /// <summary>
        /// Осуществить вход пользователя
        /// </summary>
        /// <param name="userName">Логин пользователя</param>
        /// <param name="hashedPassword">Пароль</param>
        /// <exception cref="WebException">Проблема со связью</exception>
        /// <exception cref="LoginFailedException">Ошибка входа, неправильный логин/пароль.</exception>
        /// <exception cref="AppVersionChangedException">Верcия приложения изменилась клиент требует обновления.</exception>
        public Task LoginUser(string userName, string hashedPassword)
        {
            return new Task(() =>
            {
                // This overload returns only the ticket Guid and no user profile.
                Guid loginResult = loginService.Login     // Вызов метода из библиотеки GarsaVik.Proxy.Api.dll
                (
                    new LoginInfoDto
                    {
                        Login = userName,
                        Password = hashedPassword,
                        DeviceId = DeviceId
                    }
                );

                // Later proxy calls use this ticket, so it must be set before any account or trade
                // call is made.
                proxyWrapperCreator.Ticket = loginResult;
            });
        }

        /// <summary>
        /// Отключиться от сервера
        /// </summary>
        public Task LogoutUser()
        {
            // Logout tells the server first and then disposes the decorator, so local state is
            // released even when the session has already ended on the server.
            return new Task(Logout);
        }

        /// <summary>
        /// Получить список счетов для текущего пользователя
        /// </summary>
        public Task<IList<Model.Client.UserTradeAccount>> GetAccountsForCurrentUser()
        {
            // The accounts are fetched only when the caller starts the task.
            return new Task<IList<Model.Client.UserTradeAccount>>(GetAccounts);
        }

        /// <summary>
        /// Вход на торговый счет.
        /// </summary>
        /// <param name="accountId">
        /// Идентификатор торгового счета, на который производится вход.
        /// </param>
        /// <returns>
        /// Запланированная задача, которая по своему выполнению возвращает
        /// данные торгового счета.
        /// </returns>
        public Task<Model.Client.TradeAccount> LoginTradeAccount(Guid accountId)
        {
            // This trace runs when the task is created, not when it is executed.
            logger.Trace("Вход на торговый сервер");
            return new Task<Model.Client.TradeAccount>(() =>
                {
                    // The decorator is disposed before the new account is loaded, so data from a
                    // previously opened account is dropped first. The same instance is then handed
                    // to the new account model.
                    operationsDecorator.Dispose();
                    AccountInfoOutputDTO accountInfo = tradeService.LoginIntoAccount(accountId);
                    // Null is passed as the argument here. The conditions come back for the
                    // account that was just entered.
                    var tradeConditionOutputDto = tradeService.GetTradeConditions(null);
                    var accountTradeConditions = tradeConditionOutputDto.AccountTradeConditions;
                    List<Model.MultiStageLeverage> amMultiStageWeekDayLeverages = null;
                    List<Model.MultiStageLeverage> multiStageHolidayLeverages = null;
                    // Either leverage list can be missing in the reply. In that case the matching
                    // argument stays null rather than becoming an empty list.
                    if (tradeConditionOutputDto.MultiStageWeekDayLeverages != null)
                    {
                        // The first constructor argument marks the entry: true for weekday stages,
                        // false for holiday stages.
                        IEnumerable<Model.MultiStageLeverage> dtos = tradeConditionOutputDto.MultiStageWeekDayLeverages.Select(item => new Model.MultiStageLeverage(true, item.LeverageBoundary, item.BalanceBoundary, accountId));
                        amMultiStageWeekDayLeverages = new List<Model.MultiStageLeverage>(dtos);
                    }
                    if (tradeConditionOutputDto.MultiStageHolidayLeverages != null)
                    {
                        IEnumerable<Model.MultiStageLeverage> ipmmDtos = tradeConditionOutputDto.MultiStageHolidayLeverages.Select(item => new Model.MultiStageLeverage(false, item.LeverageBoundary, item.BalanceBoundary, accountId));
                        multiStageHolidayLeverages = new List<Model.MultiStageLeverage>(ipmmDtos);
                    }
                    var commonTradeConditions = new TradeAccountType(
                        accountId,
                        accountTradeConditions.MaxLot,
                        accountTradeConditions.MinLot,
                        accountTradeConditions.LotStep,
                        accountTradeConditions.FreezeLevel,
                        accountTradeConditions.MarginCallLevel,
                        accountTradeConditions.StopOutLevel,
                        accountTradeConditions.MaxOpenPositions,
                        accountTradeConditions.MaxPendingOrders,
                        accountTradeConditions.AutotradingState,
                        accountTradeConditions.FridayMarginTime,
                        accountTradeConditions.MondayMarginTime,
                        amMultiStageWeekDayLeverages,
                        multiStageHolidayLeverages,
                        accountTradeConditions.MaxAutoRequestCount,
                        accountTradeConditions.MaxManualRequestCount,
                        5);

                    // Instrument names are requested for the keyboard layout id of the current
                    // culture, not for its name.
                    var instruments = tradeService.GetInstruments(new InstrumentInputDTO { Localization = CultureInfo.CurrentCulture.KeyboardLayoutId });
                    var instrumentTradeConditions = tradeConditionOutputDto.InstrumentTradeConditions.Select(item => TradeDtoExtensions.ShowResource(item, eventManager, instruments)).ToList();
                    var positions = new List<PositionOutputDTO>();
                    ResponsePositionsOpenOutputDTO methodResult = tradeService.GetOpenPositions(
                        new PositionOpenInfoInputDTO
                        {
                            ServerAnswerType = PositionOpenInfoInputDTO.Includes.Full
                        });

                    // The position DTOs are copied into a local list, and the conversion below is
                    // a deferred Select. It runs again every time the result is enumerated.
                    positions.AddRange(methodResult.Position);
                    var trades = positions.Select(item => TradeDtoExtensions.FreeDatabase(item));

                    // The account currency name is taken from any instrument that has that
                    // currency on either side. If both lookups match, the right-side name wins
                    // because it is assigned last. If neither matches, the name stays empty.
                    InstrumentOutputDTO leftSymbol = instruments.FirstOrDefault(item => item.Left.Id == accountInfo.CurrencyId);
                    InstrumentOutputDTO rightSymbol = instruments.FirstOrDefault(item => item.Right.Id == accountInfo.CurrencyId);
                    var currencyName = string.Empty;

                    if (leftSymbol != null)
                    {
                        currencyName = leftSymbol.Left.Name;
                    }

                    if (rightSymbol != null)
                    {
                        currencyName = rightSymbol.Right.Name;
                    }

                    // The loop runs over this snapshot array and not over instrumentTradeConditions. That is what
                    // lets instrumentTradeConditions be changed inside the loop without invalidating the enumeration.
                    Model.Instrument[] accountInstruments = instrumentTradeConditions.Select(item => ((Model.TradeConditions)item).Instrument).ToArray();

                    foreach (Model.Instrument symbol in accountInstruments)
                    {
                        try
                        {
                            // Every symbol receives the full snapshot, including symbols that are
                            // later removed from instrumentTradeConditions.
                            symbol.UpdateStub(accountInstruments, accountInfo.CurrencyId);
                        }
                        catch (ArgumentException exception)
                        {
                            logger.ErrorException("При конвертации символа произошла ошибка: " + symbol.Name, exception);
                            // A symbol that fails conversion is dropped from the account. Single
                            // throws if zero or more than one level wraps that symbol.
                            instrumentTradeConditions.Remove(instrumentTradeConditions.Single(item => ((Model.TradeConditions)item).Instrument == symbol));
                        }
                    }

                    // Windows are cleared and the new session id is broadcast only after every
                    // server call above has succeeded. If the load fails partway, the windows are
                    // not cleared.
                    bool isAccountActive = AccountSignalDtoExtensions.IsDealer(accountInfo);
                    decimal balance = methodResult.AccountInfo.Balance;
                    ClearWindows();
                    // With no session id, subscribers receive Guid.Empty rather than no event at
                    // all.
                    OnSessionIdChanged(proxyWrapperCreator.SessionId ?? Guid.Empty);

                    if (accountInfo.AccountType == GarsaVik.DTO.AccountTypeAMC.IPamm)
                    {
                        // An IPamm account needs its creation date, which costs one more
                        // account-list request. Single throws if the account is missing from that
                        // list or listed twice.
                        DateTime dateCreation = tradeService.GetAllAccountsForCurrentUser().Single(p => p.AccountId == accountId).DateCreation;

                        // The stop-loss method is passed as a delegate and not called here. The
                        // minimum stop-losses are fetched each time the model invokes it.
                        return new Model.Client.IpammAccount(
                                                         accountId,
                                                         accountInfo.AccountNumber,
                                                         AccountSignalDtoExtensions.ToAccountCategory(accountInfo.AccountType),
                                                         commonTradeConditions,
                                                         new Model.Currency(accountInfo.CurrencyId, currencyName, true),
                                                         balance,
                                                         trades,
                                                         instrumentTradeConditions,
                            eventManager,
                                                         operationsDecorator, // General
                                                         operationsDecorator, // Market
                                                         operationsDecorator, // Signal
                            accountRepository,
                            systemLog,
                            operationsDecorator.ClientHistoryPositionProcessor,
                                                         isAccountActive,
                                                         dateCreation,
                            GetMinIPammStopLosses);
                    }

                    // Accounts that are not IPamm get the default leverages instead of a creation
                    // date and stop-losses.
                    return new Model.Client.ClientAccount(
                        accountId,
                        accountInfo.AccountNumber,
                        AccountSignalDtoExtensions.ToAccountCategory(accountInfo.AccountType),
                        commonTradeConditions,
                        accountInfo.DefaultWeekDayLeverage,
                        accountInfo.DefaultHolidayLeverage,
                        new Model.Currency(accountInfo.CurrencyId, currencyName, true),
                        balance,
                        trades,
                        instrumentTradeConditions,
                               eventManager,
                               operationsDecorator, // General
                               operationsDecorator, // Market
                               operationsDecorator,  // Signal
                               accountRepository,
                               systemLog,
                               operationsDecorator.ClientHistoryPositionProcessor,
                               isAccountActive);
                });
        }

        /// <summary>
        /// Очищает содержимое окон до подключения
        /// </summary>
        private void ClearWindows()
        {
            this.logger.Trace("Очищаем окна программы от старых данных");
            // A default ModificationType is wrapped and passed to PublishNotification, which is how old
            // data is cleared from the windows.
            var test = new AccountChangedEvent(default(ModificationType));
            operationsDecorator.PublishNotification(test);
        }

        /// <summary>
        /// Получить общее количество пользователей системы
        /// </summary>
        /// <returns>Задача</returns>
        public Task<int> GetAllSystemUsers()
        {
            return new Task<int>(GetSystemUsersCount);
        }

        /// <summary>
        /// Формирует строку сообщения для отправки в поле UserText
        /// </summary>
        /// <param name="exception">Декорируемый объект <see cref="Exception"/></param>
        /// <returns>Сообщение из исключения и внутренних исключений</returns>
        private static string GetAggregateExceptionDetails(Exception exception)
        {
            // For an exception that is not an AggregateException this returns an empty string. The
            // caller uses that empty result to choose its fallback.
            var messages = string.Empty;
            AggregateException aggregateException = exception as AggregateException;

            if (aggregateException != null)
            {
                foreach (Exception innerException in aggregateException.InnerExceptions)
                {
                    // Nested aggregates are expanded first, so for each inner exception its own
                    // inner details come before its message and stack trace. Every aggregate level
                    // adds its own end marker.
                    messages += GetAggregateExceptionDetails(innerException);
                    messages += String.Concat(innerException.Message, "\n", innerException.StackTrace, "\n");
                }

                messages += "--END_ASYNC_EXCEPTION_DETAILS--";
            }

            return messages;
        }

        /// <summary>
        /// Добавление в очередь запроса на отправку отчета об ошибке
        /// </summary>
        /// <param name="message">Произвольный комментарий</param>
        /// <param name="exception">Исключение. Отправить все содержимое этого исключения</param>
        /// <returns>Задача с кортежом, где первый элемент - id склееного отчета,
        /// а второй элемент - нужно ли отсылать логи вместе с ним</returns>
        public Task<Tuple<System.Guid, bool>> SendErrorReport(string message, Exception exception)
        {
            return new Task<System.Tuple<System.Guid, bool>>(() =>
                {
                    // The version is read from the entry assembly's file, not from this library.
                    var version = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion;
                    // The user text is cut to 4000 characters, and null is passed on unchanged.
                    // For example, a 4500-character message is sent as its first 4000 characters.
                    string msg = (message == null) ? null : ((message.Length <= 4000
                        ? message
                        : message.Substring(0, 4000)));
                    var exceptionString = GetAggregateExceptionDetails(exception);

                    // If the exception is not an aggregate, only one level is reported: the inner
                    // exception if it has a non-empty message, otherwise the exception itself.
                    if (String.IsNullOrEmpty(exceptionString)) // если дочерних исключений нет
                    {
                        if (exception.InnerException != null && exception.InnerException.Message.Length > 0) // то если для текущего есть внутренние
                        {
                            exceptionString = string.Concat(
                                exception.InnerException.Message, "\n",
                                exception.InnerException.StackTrace, "\n--END_EXCEPTION_DETAILS--\n");
                        }
                        else //Если внутреннего исключения нет
                        {
                            exceptionString = string.Concat(
                            exception.Message, "\n",
                            exception.StackTrace,
                            "\n--END_EXCEPTION_DETAILS--\n");
                        }
                    }
                    // The outer message and stack are always appended. A plain exception with no
                    // inner one therefore appears twice.
                    exceptionString = String.Concat(exceptionString, exception.Message, "\n");
                    exceptionString = String.Concat(exceptionString, exception.StackTrace);
                    // The 4000-character cut comes last, so when the text is long it is the tail
                    // of the outer exception that gets lost.
                    exceptionString = (exceptionString.Length <= 4000
                            ? exceptionString
                            : exceptionString.Substring(0, 4000));

                    var errorReport = new ErrorReportDto()
                    {
                        DeviceType = this.DeviceId,
                        Priority = 0,
                        Caption = exception.GetType().Name,
                        Time = System.DateTime.UtcNow,
                        OSVersion = System.Environment.OSVersion.ToString(),
                        UserText = msg,
                        StackTrace = exceptionString,
                        HResult = exception.HResult,
                        ClientVersion = version
                    };
                    // The reply decides whether logs should follow. Its Id is the value the caller
                    // later passes to SendFile.
                    var result = this.loginService.ErrorReport(errorReport); // Обращение к методу API для отправки данных
                    return new System.Tuple<System.Guid, bool>(result.Id, result.IsAcceptLogs);
                });
        }

        /// <summary>
        /// Отправка логов об ошибке на сервер.
        /// </summary>
        /// <param name="message">Произвольный комментарий.</param>
        /// <param name="exception">Исключение с информацией об ошибке.</param>
        public Task SendErrorLog(string message, Exception exception)
        {
            string version = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion;
            // Unlike the other methods, this returns the sender's task as is, so its started state
            // depends on SendLog.
            return this.errorLogSender.SendLog(version, message, exception.ToString());
        }

        /// <summary>
        /// Закачка файлов на сервер
        /// </summary>
        /// <param name="id">Идентификатор отчета об ошибке</param>
        /// <param name="pathToFile">Полный путь к файлам на клиентской машине</param>
        /// <returns>Задача</returns>
        public Task SendFile(Guid id, string[] pathToFile)
        {
            return new Task(() =>
            {
                // Every file goes into one archive, placed by the directory of the first path. An
                // empty array throws IndexOutOfRangeException.
                var path = Path.GetDirectoryName(pathToFile[0]);
                // No separator is inserted here, so the archive name constant itself decides where
                // the file lands.
                var pathToZipFile = System.String.Concat(path, Constants.NameOfArchive);

                foreach (string item in pathToFile)
                {
                    // The package is opened and closed again for every file. The archive is opened
                    // with OpenOrCreate, so parts left from earlier runs stay inside and are
                    // uploaded too.
                    AddFileToZip(pathToZipFile, item);
                }

                // The whole archive is read into memory and sent in one request.
                var buf = File.ReadAllBytes(pathToZipFile);
                this.loginService.ErrorReportZip(new ErrorReportZipDto { Id = id, Zip = buf });  // Вызов метода из библиотеки GarsaVik.Proxy.Api.dll
            });
        }

        /// <summary>
        /// Метод создает zip архив
        /// </summary>
        /// <param name="zipFileName">Полный путь к архиву</param>
        /// <param name="pathToAddFile">Полный путь к файлам, которые добавляются</param>
        private static void AddFileToZip(string zipFileName, string pathToAddFile)
        {
            // Disposing the package is what writes the parts out, so the archive on disk is
            // complete only after this using block ends.
            using (Package zip = System.IO.Packaging.Package.Open(zipFileName, FileMode.OpenOrCreate))   // Создание zip архива
            {
                // Only the file name is kept. Two files with the same name from different folders
                // end up in the same part, and the later one wins.
                var uriFileString = System.String.Concat(Constants.BaseUriString, Path.GetFileName(pathToAddFile));
                Uri partUriDocument = PackUriHelper.CreatePartUri(new Uri(uriFileString, UriKind.Relative));

                if (zip.PartExists(partUriDocument))    // Проверка на то, есть ли уже файл в архиве
                {
                    // Данный код решает проблему, когда файл с жальбой уже есть в архиве, то он затирается и записывается новый
                    zip.DeletePart(partUriDocument);
                }

                // The part is created with an empty content type.
                PackagePart packageFiles = zip.CreatePart(partUriDocument, "", CompressionOption.Normal);    // Добавление файла в архив

                using (FileStream fileStream = new FileStream(pathToAddFile, FileMode.Open, FileAccess.Read))
                {
                    using (Stream stream = packageFiles.GetStream()) // Копирование потока файла в поток архива
                    {
                        CopyStream(fileStream, stream);
                    }
                }
            }
        }

        /// <summary>
        /// Метод копирует поток файла в поток архива
        /// </summary>
        /// <param name="fileStream">Поток файла</param>
        /// <param name="stream">Поток zip архива</param>
        private static void CopyStream(FileStream fileStream, Stream stream)
        {
            const long bufferSize = DataBufferSize;
            // The buffer is the file length capped at 4096 bytes. A 1000-byte file gets a
            // 1000-byte buffer, and a 10000-byte file is copied in chunks of 4096, 4096 and 1808
            // bytes.
            long length = fileStream.Length < bufferSize ? fileStream.Length : bufferSize;
            byte[] buffer = new byte[(int)length];
            int iCurrentBufferLenght;

            // An empty file gets a zero-length buffer. Read then returns 0 at once, and an empty
            // part is written.
            while ((iCurrentBufferLenght = fileStream.Read(buffer, 0, buffer.Length)) != 0)
            {
                stream.Write(buffer, 0, iCurrentBufferLenght);
            }
        }

        #endregion Реализация интерфеса ILoginService

        #region Реализация интерфеса ISignalService
        /// <summary>
        /// Добавление сигнала по типу Звуковой
        /// </summary>
        /// <param name="accountId">Идентификатор счета.</param>
        /// <param name="instrumentId">Идентификатор финансового инструмента.</param>
        /// <param name="condition">Условие срабатывания сигнала.</param>
        /// <param name="targetPrice">Цена срабатывания.</param>
        /// <param name="signalType">Тип звука.</param>
        /// <param name="interval">Время повторения.</param>
        /// <param name="maxRepeats">Количество повторений.</param>
        /// <returns>Задача</returns>
        public Task<Model.Client.SoundSignal> AddSoundSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, GarsaVik.Model.Client.Signals.SoundType signalType, int interval, int maxRepeats)
        {
            // Sound, SMS and e-mail signals share the same base fields. Id is sent as Guid.Empty,
            // and the server reply is what gets converted and returned.
            return new Task<Model.Client.SoundSignal>(() =>
            {
                var input = new SignalSoundDTO()
                {
                    ConditionType = Convert.ToInt32(condition),
                    Id = Guid.Empty,
                    InstrumentID = instrumentId,
                    Price = Convert.ToDecimal(targetPrice),
                    ServerTime = System.DateTime.UtcNow,
                    Timestamp = null,
                    AccountID = accountId,
                    TypeOfSound = (GarsaVik.DTO.SoundType)Convert.ToInt32(signalType),
                    MaximumRepetition = maxRepeats,
                    Timeout = interval
                };

                // Each signal type has its own converter for the reply, so the result matches the
                // model type this method returns.
                var result = this.loginService.CreateSignal(input); // Вызов метода из библиотеки GarsaVik.Proxy.Api.dll
                return AccountSignalDtoExtensions.ToSoundSignal(result);
            });
        }

        /// <summary>
        /// Создать сигнал по типу SMS.
        /// </summary>
        /// <param name="accountId">Идентификатор счета.</param>
        /// <param name="instrumentId">Идентификатор финансового инструмента.</param>
        /// <param name="condition">Условие срабатывания сигнала.</param>
        /// <param name="targetPrice">Цена срабатывания.</param>
        /// <param name="message">Text Message.</param>
        /// <param name="phone">Phone Number.</param>
        /// <returns>Задача</returns>
        public Task<Model.Client.SmsSignal> AddSmsSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, string message, string phone)
        {
            return new Task<Model.Client.SmsSignal>(() =>
            {
                var input = new SignalSmsDTO()
                {
                    ConditionType = Convert.ToInt32(condition),
                    Id = Guid.Empty,
                    InstrumentID = instrumentId,
                    Price = Convert.ToDecimal(targetPrice),
                    ServerTime = System.DateTime.UtcNow,
                    Timestamp = null,
                    AccountID = accountId,
                    Description = message,
                    PhoneNumber = phone
                };

                var result = this.loginService.CreateSignal(input); // Вызов метода из библиотеки GarsaVik.Proxy.Api.dll
                return AccountSignalDtoExtensions.ToSmsSignal(result);
            });
        }

        /// <summary>
        /// Создать сигнал по типу E-mail
        /// </summary>
        /// <param name="accountId">Идентификатор счета.</param>
        /// <param name="instrumentId">Идентификатор финансового инструмента.</param>
        /// <param name="condition">Условие срабатывания сигнала.</param>
        /// <param name="targetPrice">Цена срабатывания.</param>
        /// <param name="message">Text Message.</param>
        /// <param name="email">Адрес электронной почты.</param>
        /// <returns>Задача</returns>
        public Task<Model.Client.EmailSignal> AddEmailSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, string message, string email)
        {
            return new Task<Model.Client.EmailSignal>(() =>
            {
                var input = new SignalEmailDTO()
                {
                    ConditionType = Convert.ToInt32(condition),
                    Id = Guid.Empty,
                    InstrumentID = instrumentId,
                    Price = Convert.ToDecimal(targetPrice),
                    ServerTime = System.DateTime.UtcNow,
                    Timestamp = null,
                    AccountID = accountId,
                    Description = message,
                    EmailAddress = email
                };

                var result = this.loginService.CreateSignal(input); // Вызов метода из библиотеки GarsaVik.Proxy.Api.dll
                return AccountSignalDtoExtensions.ShowResource(result);
            });
        }

        /// <summary> Удалить сигнал из списка сигналов для текущего пользователя.
        /// </summary>
        /// <param name="signalId">Идентификатор сигнала, который необходимо удалить.</param>
        /// <returns>Задача</returns>
        public Task RemoveSignal(Guid signalId)
        {
            return new Task(() =>
                {
                   this.loginService.RemoveSignal(signalId); // Вызов метода из библиотеки GarsaVik.Proxy.Api.dll
                });
        }

        #endregion Реализация интерфеса ISignalService

        #region Реализация интерфеса ISignalManagingService
        /// <summary>
        /// Получить список сигналов, доступных системе
        /// </summary>
        /// <returns>Задача</returns>
        public Task<IEnumerable<Model.Client.Signal>> GetSignals()
        {
            // The list is fetched when the task runs, and GetSignalList materializes it before
            // returning.
            return new Task<IEnumerable<Model.Client.Signal>>(GetSignalList);
        }

        /// <summary>
        /// Выйти с учетной записи
        /// </summary>
        private void Logout()                         // Выход с акаунта
        {
            this.loginService.Logout();
            operationsDecorator.Dispose();
        }

        private IList<Model.Client.UserTradeAccount> GetAccounts()
        {
            var accounts = tradeService.GetAllAccountsForCurrentUser();

            // Every account is mapped through the same converters that LoginTradeAccount uses, so
            // the type and active flag shown in the list match what is used when the account is
            // opened.
            return accounts.Select(item => new Model.Client.UserTradeAccount(item.AccountId, item.AccountNumber, AccountSignalDtoExtensions.ToAccountCategory(item.AccountType), AccountSignalDtoExtensions.IsDealer(item), item.DateCreation)).ToList();
        }

        private int GetSystemUsersCount()
        {
            return this.loginService.GetAllSystemUsers();
        }

        private IEnumerable<Model.Client.Signal> GetSignalList()
        {
            var signals = loginService.GetSignalsForCurrentUser();

            // ToList makes the conversion run once, here. Later enumeration does not call the
            // converter again.
            return signals.Select(item => AccountSignalDtoExtensions.FreeDatabase(item)).ToList();
        }
        #endregion Реализация интерфеса ISignalManagingService
    }
}
