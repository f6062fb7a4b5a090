using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.View.ProgramManagement;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Programming.TradeSystems;
using Model;
using Model.Client;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.Components.Components.ProgramManagement.Systems.Models
{
    /// <summary>
    /// Only _lastUserName and _tradeSystems are data members, so _isFirstStart and _control are
    /// never saved and start as false and null after loading.
    /// </summary>
    [DataContract]
    public class TradeSystemManagementModel : ViewStateBase<TradeSystemManagementViewModel>
    {
        /// <summary>
        /// Заголовок представления.
        /// </summary>
        public const string ViewTitle = "TradeSystem Management";

        /// <summary>
        /// Признак первого запуска представления, когда сохраненного состояния еще нет.
        /// </summary>
        private bool _isFirstStart;

        /// <summary>
        /// Имя пользователя.
        /// </summary>
        [DataMember]
        private string _lastUserName;

        /// <summary>
        /// Список запущенных торговых систем.
        /// </summary>
        [DataMember]
        private List<StartedTradeSystem> _tradeSystems = new List<StartedTradeSystem>();

        /// <summary>
        /// Представление.
        /// </summary>
        private FrameworkElement _control;

        /// <summary>
        /// Создает новый экземпляр класса <see cref="TradeSystemManagementModel"/>.
        /// </summary>
        public TradeSystemManagementModel()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        #region Свойства

        /// <summary>
        /// Контейнер MEF.
        /// </summary>
        [Import]
        private global::Client.Contracts.IMefHost MefHost { get; set; }

        /// <summary>
        /// Сервис торговых систем пользователя.
        /// </summary>
        [Import]
        private IUserManager UserProcessor { get; set; }

        /// <summary>
        /// Рабочий стол клиента.
        /// </summary>
        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }

        /// <summary>
        /// Сервис уведомлений.
        /// </summary>
        [Import]
        private IEventManager DomainEventManager { get; set; }

        /// <summary>
        /// Менеджер коллекций параметров стратегий.
        /// </summary>
        [Import]
        private MethodScopeFunctionType ProgramManagementRepository { get; set; }

        /// <summary>
        /// Сервис бенчмарков.
        /// </summary>
        [Import]
        private IInstrumentsProcessor InstrumentsProcessor { get; set; }

        /// <summary>
        /// Возвращает заголовок представления.
        /// </summary>
        public override string Caption
        {
            get { return global::Client.Components.AssistantManager.FreeDatabase(4778); }
        }

        /// <summary>
        /// Возвращает имя представления, отображаемое в меню при докинге.
        /// </summary>
        public override string Name
        {
            get { return Caption; }
        }

        /// <summary>
        /// Возвращает представление.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                // The view is built once, so the user check and the restart of trade systems run
                // only on the first read of Control.
                if (_control == null)
                {
                    // ViewModel must be assigned before StartTradeSystems, which adds systems
                    // through it, and before the view, which takes it as its data context.
                    ViewModel = global::Client.Contracts.MefHostExtensions.FreeComponent<TradeSystemManagementViewModel>(MefHost);
                    // ReferenceEquals compares object identity, not text, so a string with equal
                    // characters but a different instance does not count as a first start.
                    _isFirstStart = ReferenceEquals(_lastUserName, global::Client.Components.AddinSettings.versionList);

                    // Saved systems are kept when this check on the current and last user names
                    // passes, or on a first start. Otherwise they are dropped below.
                    if (global::Client.Components.AspectCollection.FreeDatabase(UserProcessor.UserName, _lastUserName) || _isFirstStart)
                    {
                        // If HasCurrentAccount is already set, the systems start at once. Otherwise
                        // starting waits for the InstrumentsAddedEvent signal.
                        if (ClientTradeProcessor.HasCurrentAccount)
                        {
                            StartTradeSystems();
                        }
                        else
                        {
                            // The handler unsubscribes itself before starting, so a repeated
                            // signal does not add the systems twice.
                            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnTradeSystemsLoaded);
                        }
                    }
                    else
                    {
                        // The saved list is emptied and nothing is started for this session.
                        _tradeSystems.Clear();
                    }

                    // This is stored only after the user check and the first-start test, so both
                    // see the name from the previous session.
                    _lastUserName = UserProcessor.UserName;
                    _control = new TradeSystemManagementView(ViewModel);
                }

                return _control;
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Запуск торговых систем.
        /// </summary>
        private void StartTradeSystems()
        {
            // Запускаем тестовую торговую систему.
            if (_isFirstStart)
            {
                // The query is deferred and runs in the loop below. Cast throws if any
                // trade-system program is not a TradeSystemBinary.
                var testerTradeSystems = ProgramManagementRepository.GetByType(ProgramType.TradeSystem).Cast<TradeSystemBinary>()
                    .Select(item => item.TradeSystemInfo)
                    .Where(info => info.IsStandard)
                    .Select(info => info.Id);

                // The entry with the smallest Number is used. First throws if TestPartition is
                // empty, so a first start needs at least one entry.
                var serverId = InstrumentsProcessor.TestPartition
                    .OrderBy(server => server.Number)
                    .Select(server => server.Id).First();

                foreach (var tradeSystemId in testerTradeSystems)
                {
                    // Standard systems start on M1 with an empty Guid as the applied set id.
                    ViewModel.CreateAndAdd(tradeSystemId, serverId, Period.M1, default(Guid));
                }
            }

            // On a first start the saved systems are added after the standard ones. No duplicate
            // check is made here.
            foreach (var tradeSystem in _tradeSystems)
            {
                // The period string was written by Period.ToString in OnSerializing, so Parse must
                // accept that format.
                ViewModel.CreateAndAdd(tradeSystem.Id, tradeSystem.InstrumentId, Period.Parse(tradeSystem.Period), tradeSystem.AppliedSetId);
            }
        }

        /// <summary>
        /// Обрабатывает долговременный сигнал с торговыми системами.
        /// </summary>
        /// <param name="signal">Сигнал.</param>
        private void OnTradeSystemsLoaded(InstrumentsAddedEvent signal)
        {
            // Отписываемся от сигнала.
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnTradeSystemsLoaded);
            // This relies on _isFirstStart having been set by the Control getter before the
            // subscription was made.
            StartTradeSystems();
        }

        /// <summary>
        /// Вызывается после десериализации объекта.
        /// </summary>
        /// <param name="context">Контекст.</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // DataContractSerializer runs neither constructors nor field initializers, so the list
            // is null when the saved data has no entry for it.
            if (_tradeSystems == null)
            {
                _tradeSystems = new List<StartedTradeSystem>();
            }
        }

        /// <summary>
        /// Вызывается перед сериализацией объекта.
        /// </summary>
        /// <param name="context">Контекст.</param>
        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // The list is rebuilt from the running systems on every save. If the view was never
            // created, the list loaded from the last save is saved again.
            if (ViewModel == null)
            {
                return;
            }

            _tradeSystems.Clear();

            var query = ViewModel.TradeSystems;

            foreach (var tradeSystem in query)
            {
                // Every running system needs an AppliedParameterSet, because a null one throws
                // when its Id is read.
                _tradeSystems.Add(new StartedTradeSystem
                {
                    Id = tradeSystem.Id,
                    InstrumentId = tradeSystem.InstrumentId,
                    Period = tradeSystem.Period.ToString(),
                    AppliedSetId = tradeSystem.AppliedParameterSet.Id
                });
            }
        }

        #endregion

        /// <summary>
        /// Торговая система.
        /// </summary>
        [DataContract]
        private sealed class StartedTradeSystem
        {
            /// <summary>
            /// Возвращает или устанавливает идентификатор торговой системы.
            /// </summary>
            [DataMember]
            public Guid Id { get; set; }

            /// <summary>
            /// Возвращает или устанавливает идентификатор инструмента.
            /// </summary>
            [DataMember]
            public Guid InstrumentId { get; set; }

            /// <summary>
            /// Возвращает или устанавливает период.
            /// </summary>
            [DataMember]
            public string Period { get; set; }

            /// <summary>
            /// Возвращает или устанавливает идентификатор набора параметров в трейдинге.
            /// </summary>
            [DataMember]
            public Guid AppliedSetId { get; set; }
        }
    }
}
