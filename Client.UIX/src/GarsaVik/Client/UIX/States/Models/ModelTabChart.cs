/*
 * Manages the chart tab area: it opens single-chart tabs and profile layouts that group several
 * chart states, and it links the tab strip to the chart view managers, the context-menu template
 * commands and the "add chart" popup. Charts can be opened from the popup, by dropping a dragged
 * instrument on an empty tab strip, or by building the default layout once an
 * InstrumentsLoadedMessage arrives, which happens only when the constructor is asked for defaults.
 * The constructor subscribes, and UpdateContent must run before the popup and the tab-strip
 * handlers exist. The profile dialog either adds a new empty profile or renames the selected one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Client.Components;
using Client.ProgramSettings;
using Client.UIX;
using Common.UI;
using Model;
using Model.Client;
using GarsaVik.Client.Components.Components.MarketAnalysis.ChartMenu;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events;
using GarsaVik.Client.LayoutControls.Tools.Drag;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.UIX.Popups.CreateProfile;
using GarsaVik.Client.ViewModel.AdditionsToChart;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ContextMenu;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Common.NormeRix.NormeRix;
using GarsaVik.Common.UI.Windows;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Client.UIX.States.Models
{
    /// <summary>
    /// Of the members shown, only _templatesPath is marked DataMember, so it is the only field here
    /// that serialization keeps; the rest is rebuilt from the constructor, the MEF imports and
    /// UpdateContent.
    /// </summary>
    [DataContract]
    internal sealed class ModelTabChart : ModelTab
    {
        /// <summary> Требуется создать графики по умолчанию. </summary>
        private bool _createDefaultCharts;
        /// <summary> Ссылка на окно Добавить график. </summary>
        private Popup _addChartPopup;

        /// <summary>
        /// The Messenger passed in here is kept in _messenger and used only for the
        /// instruments-loaded subscription, while the imported Messenger property goes to each
        /// ModelProfile this class creates.
        /// </summary>
        public ModelTabChart(bool createDefaultCharts, Messenger messenger) :
            base(Dock.Bottom, ViewDockPosition.Floating, "Открытые графики") 
        {
            // This must be set before Subscribe, because Subscribe returns without doing anything
            // while the flag is false.
            _createDefaultCharts = createDefaultCharts;
            // The value -1 means no view is selected yet; HandleActiveViewChanged treats any
            // negative index the same way.
            _selectedIndexViewState = -1;
            _messenger = messenger;

            // MEF fills the [Import] properties only after the constructor has finished, so
            // InstrumentStorage is still null here; the default charts are built later, in
            // OnInstrumentsLoaded.
            Subscribe();
        }

        #region Конфигурация

        #region Импорт данных

        /// <summary> Хранилище торговых инструментов. </summary>
        [Import]
        InstrumentStorage InstrumentStorage { get; set; }
        /// <summary> ViewModel таблицы инструментов. </summary>
        [Import]
        IInstrumentsVm InstrumentsVm { get; set; }
        /// <summary> ViewModel раздела графиков. </summary>
        [Import]
        IChartViewManager ChartViewManager { get; set; }
        /// <summary> ViewModel раздела графиков управления. </summary>
        [Import]
        IManagementChartViewManager ManagementChartViewManager { get; set; }

        /// <summary> Менеджер пользователя. </summary>
        [Import]
        UserManager UserManager { get; set; }
        /// <summary> Настройки программы. </summary>
        [Import]
        IProgramSettings ProgramSettings { get; set; }
        /// <summary> Параметры приложения. </summary>
        [Import]
        ApplicationParameters ApplicationParameters { get; set; }

        /// <summary> Объект обмена сообщениями. </summary>
        [Import]
        Messenger Messenger { get; set; }
        /// <summary> Модель команд контекстно-зависимого меню. </summary>
        [Import]
        IContextMenuCommands ContextMenuCommands { get; set; }

        #endregion

        /// <summary> Добавить график в рабочую область. </summary>
        ICommand AddChartCommand
        {
            get 
            { 
                // The command is created on first use and then cached, so every later read returns
                // the same instance, which ProfilesViewModel receives in UpdateContent.
                return _addChartCommand ?? (_addChartCommand 
                    = new TypedCommand<Guid>(OpenChart, null));
            }
        }

        /// <summary> Создать профиль на основе выбранного шаблона. </summary>
        ICommand CreateProfileCommand
        {
            get 
            {
                return _createProfileCommand ?? (_createProfileCommand
                    = new TypedCommand<Profile>(CreateProfile, null));
            }
        }

        #endregion

        #region Открытие и закрытие шаблонов

        /// <summary> Добавление в список открытых графиков. </summary>
        private IChartView AddChartTab(string instrumentName)
        {
            // The chart is created without zooming out, and its state is wrapped in a ModelTabItem
            // docked at the bottom so it becomes a tab of its own. A null return means no tab was
            // added.
            IChartView chart = CreateChart(instrumentName, false);
            if (chart != null)
            {
                ModelTabItem tabItem = new ModelTabItem(Dock.Bottom);
                tabItem.Add(chart.GetState());
                Add(tabItem);
                return chart;
            }
            return null;
        }

        /// <summary> Добавить один из стандартных графиков. </summary>
        /// <param name="instrumentName"> Имя инструмента графика. </param>
        /// <param name="zoomOut"> Уменьшить масштаб графика. </param>
        private IChartView CreateChart(string instrumentName, bool zoomOut = false)
        {
            // The lookup goes by exact name within TestPartition only. If several instruments
            // share a name, the first match wins; if none matches, the method returns null before
            // asking the manager for a view.
            var instrument = InstrumentStorage.TestPartition.FirstOrDefault(item => item.Name == instrumentName);
            if (Equals(instrument, null)) { return null; }

            // CreateChartView may also return null, and then no view properties are set.
            IChartView chart = ChartViewManager.CreateChartView(instrument.Id);
            if (chart != null)
            {
                // These defaults apply to every chart made here. Callers such as
                // CreateDefaultCharts change the timeframe and indicators after this method
                // returns.
                chart.ViewModel.ViewProperties.Autoscroll = true;
                chart.ViewModel.ViewProperties.Autoscale = true;

                chart.ViewModel.ViewProperties.ShowVolumes = true;
                chart.ViewModel.ViewProperties.ShowPositions = true;
                chart.ViewModel.ViewProperties.EndShift = true;
                // Only the overview charts in CreateDefaultCharts pass true, so only they are
                // zoomed out once.
                if (zoomOut == true)
                {
                    chart.ZoomOut();
                }
                return chart;
            }
            return null;
        }

        /// <summary> Добавить комбинированные шаблоны. </summary>
        private void CreateDefaultCharts()
        {
            // This covers an InstrumentsLoadedMessage that arrives before the import is filled or
            // while the partition is empty. In that case nothing is built, and because the flag is
            // not cleared, a later message can try again.
            if (Equals(InstrumentStorage, null) || InstrumentStorage.TestPartition.Count() == 0)
            {
                return;
            }

            // Each of the three plain tabs is set up only if its instrument exists. A missing
            // instrument skips that tab alone, and the rest of the layout is still built.
            IChartView chart = AddChartTab(StringTable.Get(7211));
            if (chart != null)
            {
                // SetTimeframe keeps the chart's instrument. The profile charts below use
                // SetInstrument with their own InstrumentId instead to change the period.
                chart.ViewModel.SetTimeframe(new Period(PeriodType.H1));
                chart.ViewModel.ViewProperties.ShowVolumes = true;
                // Indicators are added by Guid parsed from the string table. The parse throws if
                // an entry is not a valid Guid, which would stop the whole default layout from
                // being built.
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7224)), Guid.Empty, false);
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7297)), Guid.NewGuid(), false);
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7370)), Guid.Empty, false);
            }

            // The second tab uses Period(PeriodType.H1, 4) where the first and third use plain H1,
            // and it carries two indicators instead of three.
            chart = AddChartTab(StringTable.Get(7443));
            if (chart != null)
            {
                chart.ViewModel.SetTimeframe(new Period(PeriodType.H1, 4));
                chart.ViewModel.ViewProperties.ShowVolumes = true;
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7456)), Guid.Empty, false);
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7529)), Guid.Empty, false);
            }

            chart = AddChartTab(StringTable.Get(7602));
            if (chart != null)
            {
                chart.ViewModel.SetTimeframe(new Period(PeriodType.H1));
                chart.ViewModel.ViewProperties.ShowVolumes = true;
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7615)), Guid.Empty, false);
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7297)), Guid.Empty, false);
                chart.ViewModel.AddIndicator(new Guid(StringTable.Get(7688)), Guid.Empty, false);
            }
            // Only the Title and Profile of this info are read, when the ModelProfile below is
            // built; IsEdit is not used on this path.
            ProfileCreationInfo volumesProfile = new ProfileCreationInfo
            {
                Title = StringTable.Get(7761),
                Profile = Profile.OnlyVolumes,
                IsEdit = false
            };

            // The three volume charts are not added as tabs. Their states are used only inside the
            // profile built below.
            IChartView firstVolumesChart = CreateChart(StringTable.Get(7211));
            if (firstVolumesChart != null)
            {
                firstVolumesChart.ViewModel.AddIndicator(new Guid(StringTable.Get(7778)), Guid.Empty, false);
                // The first volume chart is switched to Period(PeriodType.H1, 4) on its own
                // instrument; the other two keep the period CreateChart gave them.
                firstVolumesChart.ViewModel.SetInstrument(firstVolumesChart.ViewModel.InstrumentId, new Period(PeriodType.H1, 4));

                firstVolumesChart.ViewModel.ViewProperties.ShowVolumes = true;
            }

            IChartView secondVolumesChart = CreateChart(StringTable.Get(7443));
            if (secondVolumesChart != null)
            {
                secondVolumesChart.ViewModel.AddIndicator(new Guid(StringTable.Get(7851)), Guid.Empty, false);
                secondVolumesChart.ViewModel.ViewProperties.ShowVolumes = true;
            }

            IChartView thirdVolumesChart = CreateChart(StringTable.Get(7602));
            if (thirdVolumesChart != null)
            {
                thirdVolumesChart.ViewModel.AddIndicator(new Guid(StringTable.Get(7924)), Guid.Empty, false);
                thirdVolumesChart.ViewModel.ViewProperties.ShowVolumes = true;
            }

            // The profile is made only when all three charts exist. If any one is missing, none of
            // the three states is added anywhere.
            if (firstVolumesChart != null && secondVolumesChart != null && thirdVolumesChart != null)
            {
                ModelProfile volumesModel = new ModelProfile(volumesProfile.Profile, volumesProfile.Title, InstrumentsVm, UserInterface, ChartViewManager, Messenger, new[] { firstVolumesChart.GetState(), secondVolumesChart.GetState(), thirdVolumesChart.GetState() });
                Add(volumesModel);
                // The volumes profile is deactivated straight after it is added, while the
                // overview profile added later is not.
                volumesModel.Deactivate();
            }

            // The six overview charts use the zoomed-out variant, GridStyle 1 and a one-minute
            // period. As with the volume charts, they exist only to supply states to the overview
            // profile.
            IChartView overviewChart1 = CreateChart(StringTable.Get(7211), true);
            if (overviewChart1 != null)
            {
                overviewChart1.ViewModel.ViewProperties.GridStyle = 1;
                overviewChart1.ViewModel.SetInstrument(overviewChart1.ViewModel.InstrumentId, new Period(PeriodType.M1));
            }

            IChartView overviewChart2 = CreateChart(StringTable.Get(7443), true);
            if (overviewChart2 != null)
            {
                overviewChart2.ViewModel.ViewProperties.GridStyle = 1;
                overviewChart2.ViewModel.SetInstrument(overviewChart2.ViewModel.InstrumentId, new Period(PeriodType.M1));
            }

            IChartView overviewChart3 = CreateChart(StringTable.Get(7997), true);
            if (overviewChart3 != null)
            {
                overviewChart3.ViewModel.ViewProperties.GridStyle = 1;
                overviewChart3.ViewModel.SetInstrument(overviewChart3.ViewModel.InstrumentId, new Period(PeriodType.M1));
            }

            IChartView overviewChart4 = CreateChart(StringTable.Get(7602), true);
            if (overviewChart4 != null)
            {
                overviewChart4.ViewModel.ViewProperties.GridStyle = 1;
                overviewChart4.ViewModel.SetInstrument(overviewChart4.ViewModel.InstrumentId, new Period(PeriodType.M1));
            }

            IChartView overviewChart5 = CreateChart(StringTable.Get(8010), true);
            if (overviewChart5 != null)
            {
                overviewChart5.ViewModel.ViewProperties.GridStyle = 1;
                overviewChart5.ViewModel.SetInstrument(overviewChart5.ViewModel.InstrumentId, new Period(PeriodType.M1));
            }

            IChartView overviewChart6 = CreateChart(StringTable.Get(8023), true);
            if (overviewChart6 != null)
            {
                overviewChart6.ViewModel.ViewProperties.GridStyle = 1;
                overviewChart6.ViewModel.SetInstrument(overviewChart6.ViewModel.InstrumentId, new Period(PeriodType.M1));
            }

            ProfileCreationInfo overviewProfile = new ProfileCreationInfo
            {
                Title = StringTable.Get(8036),
                Profile = Profile.AllGraphics,
                IsEdit = false
            };


            // The overview profile needs all six charts; one missing instrument means the whole
            // overview is left out.
            if (overviewChart1 != null && overviewChart2 != null && overviewChart3 != null && overviewChart4 != null && overviewChart5 != null && overviewChart6 != null)
            {
                ModelProfile overviewModel = new ModelProfile(overviewProfile.Profile, overviewProfile.Title, InstrumentsVm, UserInterface, ChartViewManager, Messenger, new[] { overviewChart1.GetState(), overviewChart2.GetState(), overviewChart3.GetState(), overviewChart4.GetState(), overviewChart5.GetState(), overviewChart6.GetState() });
                Add(overviewModel);
            }

            // The flag is cleared before the handler is removed, so a later
            // InstrumentsLoadedMessage is ignored and the Unsubscribe call in OnDisposing does
            // nothing instead of removing the handler a second time.
            _createDefaultCharts = false;

            _messenger.ResolveAddin<InstrumentsLoadedMessage>(OnInstrumentsLoaded);

            // The first tab is selected only when Control is the expected Views.TabControl; any
            // other control type leaves the selection as it is.
            if (Control is Views.TabControl)
            {
                Views.TabControl tabControl = Control as Views.TabControl;
                tabControl.RART_MainTab.SelectedIndex = 0;
            }

            // The three manager modes are switched on only when an active chart view model exists
            // by now.
            if (Equals(ChartViewManager.ActiveChartViewModel, null)) { return; }
            ChartViewManager.IsAutoscaleMode = true;
            ChartViewManager.IsAutoscrollMode = true;
            ChartViewManager.IsShiftChartEnd = true;
        }

        /// <summary> Производится добавление новой вкладки. </summary>
        internal override bool CanToggle()
        {
            // A new tab is allowed only while the count is below the configured maximum; with a
            // maximum of 10, nine tabs give true and ten give false.
            return Count < GarsaVikParameters.MarketAnalysis.Charts.MaximumNumberOfOpenCharts;
        }        

        #endregion

        protected override void UpdateContent()
        {
            // base.UpdateContent runs first, and everything after it uses
            // _tabControl.RART_MainTab.
            base.UpdateContent();

            _tabControl.RART_MainTab.Style
                = (Style)Application.Current.Resources[StringTable.Get(8047)];
            // Two command sets share the storage, template path, parameters, user and settings but
            // work on different view managers. The context menu gets both sets, while the chart
            // menu below gets only the main chart set.
            ChartTemplateCommands chartCommands = new ChartTemplateCommands(ChartViewManager, InstrumentStorage, _templatesPath, ApplicationParameters, UserManager, ProgramSettings);
            ChartTemplateCommands managementCommands = new ChartTemplateCommands(ManagementChartViewManager, InstrumentStorage, _templatesPath, ApplicationParameters, UserManager, ProgramSettings);
            ContextMenuCommands.SavePatternMgmCommand = managementCommands.SaveTemplateCommand;
            ContextMenuCommands.LoadPatternMgmCommand = managementCommands.LoadTemplateCommand;
            ContextMenuCommands.SavePatternCommand = chartCommands.SaveTemplateCommand;
            ContextMenuCommands.LoadPatternCommand = chartCommands.LoadTemplateCommand;
            
            // SetActiveChartInstrument is handed over as the callback the chart menu uses to
            // switch the active chart's instrument.
            _chartMenuViewModel = new ChartMenuViewModel(ChartViewManager, chartCommands.SaveTemplateCommand, chartCommands.LoadTemplateCommand, InstrumentsVm, SetActiveChartInstrument);
            ChartMenuView chartMenuView = new ChartMenuView(_chartMenuViewModel);
            _tabControl.RART_MainTab.AdditionalStripContent = chartMenuView;

            // The profiles view model holds the two cached commands, so choosing an instrument
            // ends in OpenChart and choosing a profile ends in CreateProfile.
            _profilesViewModel = new ProfilesViewModel(InstrumentsVm, AddChartCommand, CreateProfileCommand);
            // The popup uses the profiles view model as its data context, and both its child
            // template and its own style come from resources whose keys are read from the string
            // table.
            _addChartPopup = new Popup
            {
                DataContext = _profilesViewModel,
                Child = new System.Windows.Controls.Control
                {
                    Style = (Style)Application.Current.FindResource(StringTable.Get(8084))
                },
                Style = (Style)Application.Current.MainWindow.FindResource(StringTable.Get(8193))
            };
            // The tab strip's add button opens this popup, so the popup has to be built before
            // this handler can fire.
            _tabControl.RART_MainTab.AddButtonClick += new ExTabControl.AddButtonClickEventHandler(OnAddButtonClick);
            // Drag-and-drop is wired only if the strip has no tabs at this point; see
            // EnableTabDrop.
            EnableTabDrop();
        }

        private void SetActiveChartInstrument(Guid instrumentId)
        {
            // With no active chart view the request is ignored. Otherwise the instrument changes
            // and the chart scrolls to its latest data.
            if (!Equals(ChartViewManager.ActiveChartView, null))
            {
                ChartViewManager.ActiveChartView.SetInstrument(instrumentId);
                ChartViewManager.ActiveChartView.ScrollToEnd();
            }
        }
        protected override void HandleDoubleClickView(IViewState viewState)
        {
            // Double-clicking reopens the dialog in edit mode, and only for profile tabs; plain
            // chart tabs do nothing.
            if (viewState is ModelProfile)
            {
                ModelProfile profile = viewState as ModelProfile;
                ShowProfileDialog(profile.Profile, viewState.Caption, true);
            }
        }

        #region Событие после добавления графика

        /// <summary>
        /// The popup created in UpdateContent is closed even when ChartViewManager is null, so this
        /// must not run before UpdateContent.
        /// </summary>
        private void OpenChart(Guid instrumentId)
        {
            // A null manager only skips opening the chart; the popup is still closed.
            if (ChartViewManager != null)
                ChartViewManager.OpenChart(instrumentId);
            _addChartPopup.IsOpen = false;
        }

        #endregion

        #region Создание общего шаблона

        /// <summary> Событие окончательного создания общего шаблона. </summary>
        private void OnTemplateChanged(object sender, EventArgs e)
        {
            // Only the selected tab is checked, so this assumes the event comes from an item of
            // the profile now selected.
            ModelProfile profile = GetChild(SelectedViewIndex) as ModelProfile;
            if (profile != null)
            {
                // Cast throws InvalidCastException while All enumerates if any child view is not a
                // ModelProfileItem.
                IEnumerable<ModelProfileItem> items = profile.ChildViews.Cast<ModelProfileItem>();
                // All returns true for a profile with no children, so such a profile finishes
                // editing as soon as this runs.
                bool editingFinished = items.All(IsNotEditing);
                if (editingFinished) { FinishProfileEditing(profile); }
            }
        }

        /// <summary> Корректная обработка редактирования профиля. </summary>
        /// <param name="profile"> Текущий профиль. </param>
        private void FinishProfileEditing(ModelProfile profile)
        {
            // Edit mode is cleared at three levels: the add-chart view model, the profile and each
            // item.
            _profilesViewModel.IsEditMode = false;
            profile.IsEditMode = false;
            foreach (ModelProfileItem item in profile.ChildViews)
            {
                item.ProfileItemViewModel.IsEditMode = false;
                // Removing the handler means later edit-mode changes on these items no longer
                // reach OnTemplateChanged.
                item.ProfileItemViewModel.IsEditModeChanged -= OnTemplateChanged;
            }
        }

        #endregion
        protected override void HandleActiveViewChanged()
        {
            // This returns early until UpdateContent has created the profiles view model.
            if (Equals(_profilesViewModel, null)) { return; }
            // When nothing is selected, edit mode is switched off and the manager's active chart
            // is cleared, so no stale chart stays active.
            if (SelectedViewIndex < 0)
            {
                _profilesViewModel.IsEditMode = false;
                ChartViewManager.ActiveChartView = null;
                return;
            }
            // For a plain chart tab the cast gives null and the edit mode is left unchanged.
            ModelProfile profile = GetChild(SelectedViewIndex) as ModelProfile;
            if (profile != null)
            {
                _profilesViewModel.IsEditMode = profile.IsEditMode;
            }
        }

        private void ApplyProfileSettings(ProfileCreationInfo settings)
        {
            // In edit mode only the title changes; no profile is created.
            if (settings.IsEdit)
            {
                RenameSelectedProfile(settings.Title);
                return;
            }
            // A new profile starts with no chart states, and the active chart is cleared so that
            // no chart from another tab stays active.
            Add(new ModelProfile(settings.Profile, settings.Title, InstrumentsVm, UserInterface, ChartViewManager, Messenger, new IViewState[] { }));
            ChartViewManager.ActiveChartView = null;
        }

        private void RenameSelectedProfile(string title)
        {
            // If the selected tab is not a profile, nothing is renamed.
            ModelProfile profile = GetChild(SelectedViewIndex) as ModelProfile;
            if (profile == null) { return; }
            profile.Caption = title;
            // The header of the selected tab item is also set by hand, so the strip shows the new
            // title even if it is not bound to Caption.
            ExTabControl tabControl = _tabControl.RART_MainTab;
            ExTabItem tabItem = tabControl.SelectedTabItem;
            if (Equals(tabItem, null)) { return; }
            tabItem.Header = title;
        }

        private void CreateProfile(Profile profile)
        {
            _addChartPopup.IsOpen = false;
            ShowProfileDialog(profile, "", false);
        }

        /// <summary> Открытие окна создания шаблона. </summary>
        /// <param name="profile"> Профиль шаблона. </param>
        /// <param name="name"> Имя шаблона. </param>
        /// <param name="isEdit"> Открыть в режиме редактирования. </param>
        private void ShowProfileDialog(Profile profile, string name = "", bool isEdit = false)
        {
            // A new layout needs CanOpenNewChart to succeed first. Editing an existing one skips this
            // check.
            if (!isEdit)
            {
                if (!UserInterface.CanOpenNewChart())
                {
                    return;
                }
            }

            // For a new profile the default title puts the last character of profile.ToString()
            // into the format string from the string table; for example, a name ending in "3"
            // passes "3".
            string profileName = profile.ToString();

            ProfileCreationInfo settings = new ProfileCreationInfo
            {
                Title = isEdit ?
                name : string.Format(StringTable.Get(8288), profileName.Substring(profileName.Length - 1)),
                Profile = profile,
                IsEdit = isEdit
            };

            // The settings object goes to the view and is read again only after the dialog returns
            // true.
            CreateProfileView view = new CreateProfileView(settings);

            BaseWindowWrapper wrapper = new BaseWindowWrapper
            {
                Content = view,
                Title = !isEdit ?
                          GarsaVik.Client.UIX.ResourcesLocalization.Resources.CreateProfileView_WindowTitle :
                          GarsaVik.Client.UIX.ResourcesLocalization.Resources.CreateProfileView_WindowTitle_Edit,
            };
            // The window has a fixed width of 405, takes its height from the content and is owned
            // by the main window.
            BaseWindow window = new BaseWindow
            {
                Content = wrapper,
                Width = 405,
                SizeToContent = SizeToContent.Height,
                Owner = Application.Current.MainWindow
            };

            // ShowDialog blocks until the window closes. Any result other than true, including
            // null, leaves the tabs unchanged.
            bool? result = window.ShowDialog();
            if (result == true) { ApplyProfileSettings(settings); }
        }

        #region Окно добавления графика

        /// <summary> Кнопка добавления нового графика в окно управления вкладками. </summary>
        private void OnAddButtonClick(object sender, AddButtonClickEventArgs e)
        {
            OpenAddChartPopup(e.Button);
        }

        /// <summary> Открыть окно Добавить графики. </summary>
        /// <param name="element"> Кнопка открытия. </param>
        private void OpenAddChartPopup(UIElement element)
        {
            // The popup is placed relative to the button that raised the add event.
            _addChartPopup.PlacementTarget = element;
            // With StaysOpen false the popup closes when the user clicks outside it.
            _addChartPopup.StaysOpen = false;
            _addChartPopup.IsOpen = true;
            // SubTree capture sends mouse input to the popup and its children while it is open.
            Mouse.Capture(_addChartPopup, CaptureMode.SubTree);
        }

        #endregion

        #region Обработка сообщений

        /// <summary> Подписаться на сообщение о загрузке инструментов. </summary>
        private void Subscribe()
        {
            // Nothing is subscribed when defaults were not requested, and Unsubscribe checks the
            // same flag.
            if (_createDefaultCharts == false) { return; }
            _messenger.ShowPane<InstrumentsLoadedMessage>(OnInstrumentsLoaded);
        }

        /// <summary> Отписаться от сообщения о загрузке инструментов. </summary>
        private void Unsubscribe()
        {
            // CreateDefaultCharts clears the flag before it calls ResolveAddin itself, so after
            // the defaults have been built this returns early during disposal.
            if (_createDefaultCharts == false) { return; }
            _messenger.ResolveAddin<InstrumentsLoadedMessage>(OnInstrumentsLoaded);
        }

        /// <summary> Создание графиков по умолчанию после загрузки инструментов. </summary>
        private void OnInstrumentsLoaded(InstrumentsLoadedMessage message)
        {
            // This also protects against a message delivered after the defaults have already been
            // built.
            if (_createDefaultCharts == false) { return; }
            CreateDefaultCharts();
        }

        #endregion

        #region Обработка событий

        /// <summary> Курсор при перетаскивании на панель вкладок. </summary>
        private static void OnTabDragEnter(object sender, DragEventArgs e)
        {
            // Only a DragDTO payload is read; data of any other format gives null, and the cursor
            // is then set to No.
            DragDTO dto = (DragDTO)e.Data.GetData(typeof(DragDTO));
            if (dto != null)
            {
                // Only instrument payloads get the grab cursor. Indicators and other types show No
                // here, although OnTabDrop still opens charts for types other than IndicatorInfo.
                if (dto.Type == typeof(InstrumentDto))
                {
                    Mouse.SetCursor(GarsaVik.Client.LayoutControls.Tools.Theme.Cursors.ClosedHand);
                    return;
                }
            }
            Mouse.SetCursor(System.Windows.Input.Cursors.No);
        }

        /// <summary> Открыть график перетащенного объекта. </summary>
        private void OnTabDrop(object sender, DragEventArgs e)
        {
            DragDTO dto = (DragDTO)e.Data.GetData(typeof(DragDTO));
            // Any non-indicator DragDTO is treated as an instrument, and its Id is passed to
            // OpenChart, which also closes the popup.
            if (dto == null || dto.Type == typeof(IndicatorInfo)) { return; }
            OpenChart(dto.Id);
        }

        /// <summary> Отключить обработчики перетаскивания на панель вкладок. </summary>
        private void DisableTabDrop()
        {
            // The handlers are removed with new delegates of the same static or instance method;
            // delegate equality compares target and method, so the removal matches the handlers
            // added in EnableTabDrop.
            _tabControl.RART_MainTab.AllowDrop = false;
            _tabControl.RART_MainTab.Drop -= new DragEventHandler(OnTabDrop);
            _tabControl.RART_MainTab.DragEnter -= new DragEventHandler(OnTabDragEnter);
        }

        /// <summary> Добавить обработчики перетаскивания на панель вкладок. </summary>
        private void EnableTabDrop()
        {
            // Drop targets are wired only while the strip is empty. Once a tab exists, Add unwires
            // them again.
            if (_tabControl.RART_MainTab.Items.Count == 0)
            {
                _tabControl.RART_MainTab.AllowDrop = true;
                _tabControl.RART_MainTab.Drop += new DragEventHandler(OnTabDrop);
                _tabControl.RART_MainTab.DragEnter += new DragEventHandler(OnTabDragEnter);
            }
        }

        #region Обработка ViewModel

        /// <summary> Добавить вкладку. </summary>
        /// <param name="viewState"> Состояние DockPane. </param>
        public override void Add(IViewState viewState)
        {
            // base.Add is called first so that the item count below already includes the new tab.
            base.Add(viewState);
            if (_tabControl != null)
            {
                // A count of exactly 1 means the strip has just stopped being empty, which is the
                // moment to detach the drop handlers EnableTabDrop attached.
                if (_tabControl.RART_MainTab.Items.Count == 1) { DisableTabDrop(); }
            }
        }

        /// <summary> Удалить вкладку DockPane. </summary>
        /// <param name="viewState"> Состояние DockPane. </param>
        public override void Remove(IViewState viewState)
        {
            // After a removal the strip may be empty again, and EnableTabDrop checks that itself.
            base.Remove(viewState);
            EnableTabDrop();
        }

        /// <summary> Скрытие контрола. </summary>
        protected override void OnDisposing()
        {
            // The active chart view is cleared before base disposal tears down the tabs.
            ChartViewManager.ActiveChartView = null;
            base.OnDisposing();
            // Unsubscribe runs after base disposal and does nothing if the default charts were
            // already built or never requested.
            Unsubscribe();
            // Drop handlers are attached only while the strip is empty, so they need removing only
            // in that case.
            if (_tabControl.RART_MainTab.Items.Count == 0)
            {
                DisableTabDrop();
            }
        }

        #endregion

        #endregion

        /// <summary> ViewModel окна Добавить график. </summary>
        private ProfilesViewModel _profilesViewModel;
        /// <summary> Объект обмена сообщениями. </summary>
        private readonly Messenger _messenger;

        /// <summary>
        /// This is the predicate OnTemplateChanged passes to All: an item counts as finished when
        /// its view model is no longer in edit mode.
        /// </summary>
        private static bool IsNotEditing(ModelProfileItem item)
        {
            return !item.ProfileItemViewModel.IsEditMode;
        }

        /// <summary> Команда добавления графика. </summary>
        private ICommand _addChartCommand;
        /// <summary> Создание шаблона с заданным профилем. </summary>
        private ICommand _createProfileCommand;

        /// <summary> ViewModel меню графиков. </summary>
        private ChartMenuViewModel _chartMenuViewModel;

        /// <summary> Путь до каталога с шаблонами открытых графиков. </summary>
        [DataMember]
        private string _templatesPath;
    }
}
