namespace Client.UIX
{
    #region

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Documents;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    using Client.Contracts;

    using Common.UI;
    using GarsaVik.Client.Contracts.UserSetting.Model;
    using GarsaVik.Client.UIX.ResourcesLocalization;
    using GarsaVik.Client.UIX.ClientSettings;
    using GarsaVik.Client.ViewModel;

    using Help = GarsaVik.Client.UIX.ResourcesLocalization.Resources;

    #endregion

    /// <summary>
    /// 바인딩용 ViewModel 클래스입니다.
    /// </summary>
    internal sealed class SettingsTabViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// 리본 메뉴 탭 목록
        /// </summary>
        private readonly ObservableCollection<DataItemViewModel> tabs;

        /// <summary>
        /// 리본 메뉴 탭 목록 (앞 절반)
        /// </summary>
        private readonly ObservableCollection<DataItemViewModel> tabs1;

        /// <summary>
        /// 리본 메뉴 탭 목록 (뒤 절반)
        /// </summary>
        private readonly ObservableCollection<DataItemViewModel> tabs2;

        /// <summary>
        /// 언어 콤보 박스 목록
        /// </summary>
        private readonly ObservableCollection<CultureInfo> languages = new ObservableCollection<CultureInfo>();

        /// <summary>
        /// 선택된 언어
        /// </summary>
        private CultureInfo selectedLanguage;

        /// <summary>
        /// 마지막으로 선택 된 언어
        /// </summary>
        private CultureInfo lastLanguage;

        /// <summary>
        /// 소리 목록
        /// </summary>
        private readonly ObservableCollection<SoundItemViewModel> sounds;

        /// <summary>
        /// 클래식 색상 목록
        /// </summary>
        private readonly ObservableCollection<DataItemViewModel> colorsClassic;

        /// <summary>
        /// 화이트 색상 목록
        /// </summary>
        private readonly ObservableCollection<DataItemViewModel> colorsWhite;

        /// <summary>
        /// 소리 목록 (앞 절반)
        /// </summary>
        private readonly ObservableCollection<SoundItemViewModel> sounds1 = new ObservableCollection<SoundItemViewModel>();

        /// <summary>
        /// 소리 목록 (뒤 절반)
        /// </summary>
        private readonly ObservableCollection<SoundItemViewModel> sounds2 = new ObservableCollection<SoundItemViewModel>();

        /// <summary>
        /// IInstallerSettingsManager클래스의 인스턴스
        /// </summary>
        private readonly IInstallerSettingsManager settingsManager;

        /// <summary>
        /// IUserSettingsProvider클래스의 인스턴스
        /// </summary>
        private readonly IUserSettingsProvider userSettingsProvider;

        /// <summary>
        /// lock 객체
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// ApplyDefaultCommand
        /// </summary>
        private ICommand applyDefaultCommand;

        /// <summary>
        /// SaveCommand
        /// </summary>
        private ICommand saveCommand;

        /// <summary>
        /// CancelCommand
        /// </summary>
        private ICommand cancelCommand;

        /// <summary>
        /// 화이트 스타일 선택 여부
        /// </summary>
        private bool isWhiteSelected;

        /// <summary>
        /// 클래식 스타일 선택 여부
        /// </summary>
        private bool isClassicSelected = true;

        /// <summary>
        /// 전체 선택의 True/False 판단용 프로퍼티
        /// </summary>
        private bool isAllSelected;

        /// <summary>
        /// 전체 선택용 (Get에서 갱신을 막기 위함)
        /// </summary>
        private bool canUpdateOldChecked = true;

        // 디폴트 변경 여부 확인용
        /// <summary>
        /// 디폴트 변경 여부
        /// </summary>
        private bool isDefaultChanged;

        /// <summary>
        /// 라이선스 동의
        /// </summary>
        private FlowDocument licenseAgreement;

        /// <summary>
        /// 선택된 벡터 스타일 클래식 번호
        /// </summary>
        private int classicColorSchemeIndex;

        /// <summary>
        /// 선택된 벡터 스타일 화이트 번호
        /// </summary>
        private int whiteColorSchemeIndex;

        /// <summary>
        /// 추가 설정
        /// </summary>
        private AdditionalTabViewModel additionalSettings;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// SettingsTabViewModel클래스의 새 인스턴스를 초기화 합니다.
        /// </summary>
        /// <param name="settingsManager">IInstallerSettingsManager 인스턴스</param>
        /// <param name="args">IUserSettingsProvider 인스턴스</param>
        public SettingsTabViewModel(IInstallerSettingsManager settingsManager, IUserSettingsProvider args)
        {
            if (args == null)
            {
                throw new ArgumentNullException(Help.Settings_UserControls_Setting);
            }

            this.userSettingsProvider = args;

            if (settingsManager == null)
            {
                throw new ArgumentNullException(Help.Settings_SettingFile);
            }

            this.settingsManager = settingsManager;

            // 언어 콤보 박스 아이템소스 등록
            this.selectedLanguage = FillLanguages(this.languages, CultureInfo.CurrentUICulture);
            this.lastLanguage = this.selectedLanguage;

            // 리본 메뉴 탭, 워크 스페이스 탭 목록 초기화
            this.tabs = new ObservableCollection<DataItemViewModel>();
            // Attached before LoadUserSettings fills the list, so every Add and Clear rebuilds
            // Tabs1 and Tabs2. The view binds to the halves, and OnTabPropertyChanged looks tabs
            // up in them.
            this.tabs.CollectionChanged += this.OnTabsCollectionChanged;
            this.tabs1 = new ObservableCollection<DataItemViewModel>();
            this.tabs2 = new ObservableCollection<DataItemViewModel>();

            // 소리 메뉴 목록 초기화
            this.sounds = new ObservableCollection<SoundItemViewModel>();
            // Sounds itself is private; the view sees only Sounds1 and Sounds2, which this handler
            // keeps in step.
            this.sounds.CollectionChanged += this.OnSoundsCollectionChanged;

            // 문서 클래식, 화이트 메뉴
            DataItemViewModel inspectors = new DataItemViewModel(new DataItem(true, Help.Settings_DocumentStyle_Classic, null));
            // Each pair shares one handler, which keeps at most one entry checked and stores its
            // position. The first classic entry starts checked until LoadUserSettings resets both
            // pairs from the saved numbers.
            inspectors.PropertyChanged += this.OnClassicColorPropertyChanged;
            DataItemViewModel queueManager = new DataItemViewModel(new DataItem(false, Help.Settings_DocumentStyle_White, null));
            queueManager.PropertyChanged += this.OnClassicColorPropertyChanged;

            // Each pair has exactly two entries. CreateUserSettingsData reads index 1, and
            // LoadUserSettings indexes by a saved number that must be 0 or 1.
            this.colorsClassic = new ObservableCollection<DataItemViewModel> { inspectors, queueManager };

            // 소리 클래식, 화이트 메뉴
            DataItemViewModel layoutsCollection = new DataItemViewModel(new DataItem(false, Help.Settings_RibbonSchemes_Classic, null));
            layoutsCollection.PropertyChanged += this.OnWhiteColorPropertyChanged;
            DataItemViewModel outputsCollection = new DataItemViewModel(new DataItem(false, Help.Settings_RibbonSchemes_White, null));
            outputsCollection.PropertyChanged += this.OnWhiteColorPropertyChanged;

            this.colorsWhite = new ObservableCollection<DataItemViewModel> { layoutsCollection, outputsCollection };

            // 저장된 사용자 설정 불러오기
            this.LoadUserSettings(args.ResolveAddin);
            
            // LoadUserSettings ran setters that mark the dialog changed, so the flag is cleared
            // here before the check below decides it.
            this.IsDefaultChanged = false;

            this.AdditionalSettings = new AdditionalTabViewModel();

            // The flag ends true only when IsDefaultUserSettings returns false for the data built from the
            // loaded state. CreateUserSettingsData also writes NameSkinTheme on settingsManager
            // here.
            if (!this.userSettingsProvider.IsDefaultUserSettings(this.CreateUserSettingsData()))
            {
                this.IsDefaultChanged = true;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 추가 설정
        /// </summary>
        public AdditionalTabViewModel AdditionalSettings
        {
            get
            {
                return this.additionalSettings;
            }

            set
            {
                this.additionalSettings = value;
            }
        }

        /// <summary>
        /// 문서 스타일 클래식 메뉴 목록
        /// </summary>
        public ObservableCollection<DataItemViewModel> ColorsClassic
        {
            get
            {
                return this.colorsClassic;
            }
        }

        /// <summary>
        /// 문서 스타일 화이트 메뉴 목록
        /// </summary>
        public ObservableCollection<DataItemViewModel> ColorsWhite
        {
            get
            {
                return this.colorsWhite;
            }
        }

        /// <summary>
        /// 언어 콤보 박스에 표시 할 모든 언어 목록
        /// </summary>
        public ObservableCollection<CultureInfo> Languages
        {
            get
            {
                return this.languages;
            }
        }

        /// <summary>
        /// 리본 메뉴 탭 목록
        /// </summary>
        public ObservableCollection<DataItemViewModel> Tabs
        {
            get
            {
                return this.tabs;
            }
        }

        /// <summary>
        /// 리본 메뉴 탭 목록의 앞 절반
        /// </summary>
        public ObservableCollection<DataItemViewModel> Tabs1
        {
            get
            {
                return this.tabs1;
            }
        }

        /// <summary>
        /// 리본 메뉴 탭 목록의 뒤 절반
        /// </summary>
        public ObservableCollection<DataItemViewModel> Tabs2
        {
            get
            {
                return this.tabs2;
            }
        }

        /// <summary>
        /// 선택 된 언어
        /// </summary>
        public CultureInfo SelectedLanguage
        {
            get
            {
                return this.selectedLanguage;
            }

            set
            {
                this.selectedLanguage = value;
                // Marks the dialog changed on every assignment, even of the same culture. Cancel
                // goes through this setter, so it leaves IsDefaultChanged true.
                this.IsDefaultChanged = true;
                this.OnPropertyChanged("SelectedLanguage");
            }
        }

        /// <summary>
        /// 소리 항목 목록
        /// </summary>
        private ObservableCollection<SoundItemViewModel> Sounds
        {
            get
            {
                return this.sounds;
            }
        }

        /// <summary>
        /// 소리 항목 목록의 앞 절반
        /// </summary>
        public ObservableCollection<SoundItemViewModel> Sounds1
        {
            get
            {
                return this.sounds1;
            }
        }

        /// <summary>
        /// 소리 항목 목록의 뒤 절반
        /// </summary>
        public ObservableCollection<SoundItemViewModel> Sounds2
        {
            get
            {
                return this.sounds2;
            }
        }

        /// <summary>
        /// 화이트 스타일 스킨 여부 프로퍼티
        /// </summary>
        public bool IsWhiteSelected
        {
            get
            {
                return this.isWhiteSelected;
            }

            set
            {
                // Setting either style flag, even to false, clears the other, so at most one is
                // true. Both must never be true at once: each setter reads the other flag before
                // writing its own field, and with both true the two setters would call each other
                // without end.
                if (this.IsClassicSelected)
                {
                    this.IsClassicSelected = false;
                }

                this.isWhiteSelected = value;
                // Marks the dialog changed even when the value is unchanged. LoadUserSettings goes
                // through these setters, so its callers reset IsDefaultChanged afterwards.
                this.IsDefaultChanged = true;
                this.OnPropertyChanged("IsWhiteSelected");
            }
        }

        /// <summary>
        /// 클래식 스타일 스킨 여부 프로퍼티
        /// </summary>
        public bool IsClassicSelected
        {
            get
            {
                return this.isClassicSelected;
            }

            set
            {
                if (this.IsWhiteSelected)
                {
                    this.IsWhiteSelected = false;
                }

                this.isClassicSelected = value;
                this.IsDefaultChanged = true;
                this.OnPropertyChanged("IsClassicSelected");
            }
        }

        /// <summary>
        /// 선택된 벡터 스타일 클래식 번호
        /// </summary>
        public int ClassicColorSchemeIndex
        {
            get
            {
                return this.classicColorSchemeIndex;
            }

            set
            {
                // Skips the notification when unchanged. These setters leave IsDefaultChanged
                // alone; the color handlers set it themselves.
                if (this.classicColorSchemeIndex == value)
                {
                    return;
                }

                this.classicColorSchemeIndex = value;
                this.OnPropertyChanged("ClassicColorSchemeIndex");
            }
        }

        /// <summary>
        /// 선택된 벡터 스타일 화이트 번호
        /// </summary>
        public int WhiteColorSchemeIndex
        {
            get
            {
                return this.whiteColorSchemeIndex;
            }

            set
            {
                if (this.whiteColorSchemeIndex == value)
                {
                    return;
                }

                this.whiteColorSchemeIndex = value;
                this.OnPropertyChanged("WhiteColorSchemeIndex");
            }
        }

        /// <summary>
        /// 모든 체크 프로퍼티
        /// </summary>
        public bool IsAllSelected
        {
            get
            {
                return this.isAllSelected;
            }

            set
            {
                if (value == this.isAllSelected)
                {
                    return;
                }

                this.isAllSelected = value;

                // 전체 선택 해제할 때
                if (!this.isAllSelected && this.Sounds.All(p => !p.IsChecked) && this.Sounds.All(p => p.OldIsChecked))
                {
                    foreach (SoundItemViewModel loader in this.Sounds)
                    {
                        loader.IsChecked = loader.OldIsChecked = true;
                    }
                }
                else
                {
                    // Turned off during the loop because each uncheck fires
                    // OnSoundPropertyChanged. Once every sound is off, that handler would set
                    // every OldIsChecked to true, wiping the states saved just below that the else
                    // branch restores.
                    this.canUpdateOldChecked = false;
                    foreach (SoundItemViewModel loopLoader in this.Sounds)
                    {
                        if (this.isAllSelected)
                        {
                            // Saves each sound's state before muting it; clearing the flag later
                            // restores it from OldIsChecked.
                            loopLoader.OldIsChecked = loopLoader.IsChecked;
                            loopLoader.IsChecked = !this.isAllSelected;
                        }
                        else
                        {
                            loopLoader.IsChecked = loopLoader.OldIsChecked;
                        }
                    }

                    this.canUpdateOldChecked = true;
                }

                this.IsDefaultChanged = true;
                this.OnPropertyChanged("IsAllSelected");
            }
        }

        /// <summary>
        /// 모든 항목의 값을 기본 설정으로 변경
        /// </summary>
        public ICommand ApplyDefaultCommand
        {
            get
            {
                // Each command is created on first read and then reused, so every binding gets the
                // same instance.
                return this.applyDefaultCommand ?? (this.applyDefaultCommand = new DelegateCommand(this.ApplyDefault, null));
            }
        }

        /// <summary>
        /// 설정 내용 저장 (Ok)
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return this.saveCommand ?? (this.saveCommand = new DelegateCommand(this.Save, null));
            }
        }

        /// <summary>
        /// 취소
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? (this.cancelCommand = new DelegateCommand(this.Cancel, null));
            }
        }

        /// <summary>
        /// 디폴트 값으로 변경 여부
        /// </summary>
        public bool IsDefaultChanged
        {
            get
            {
                return this.isDefaultChanged;
            }

            set
            {
                if (this.isDefaultChanged == value)
                {
                    return;
                }

                this.isDefaultChanged = value;
                this.OnPropertyChanged("IsDefaultChanged");
            }
        }

        /// <summary>
        /// 라이선스 동의
        /// </summary>
        public FlowDocument LicenseAgreement
        {
            get
            {
                if (this.licenseAgreement == null)
                {
                    this.licenseAgreement = new FlowDocument();

                    // Built once and cached, so a later language change does not reload it. The
                    // default bytes are replaced only when the configured UI culture, not
                    // SelectedLanguage, matches Settings_System_CultureName.
                    byte[] agreement = GarsaVik.Client.UIX.ResourcesLocalization.Resources.LicenseAgreement;

                    // 영문
                    if (CultureInfo.CurrentUICulture.ToString().Equals(Help.Settings_System_CultureName))
                    {
                        // GetObject의 string은 리소스 이름
                        agreement = (byte[])GarsaVik.Client.UIX.ResourcesLocalization.Resources.ResourceManager
                            .GetObject(Help.Settings_UserControls_Split, CultureInfo.GetCultureInfo(Help.Settings_System_CultureName));
                    }

                    using (MemoryStream stream = new MemoryStream(agreement))
                    {
                        TextRange range = new TextRange(this.licenseAgreement.ContentStart, this.licenseAgreement.ContentEnd);
                        // The bytes are read as RTF into the whole, still empty, document.
                        range.Load(stream, DataFormats.Rtf);

                        stream.Close();
                    }
                }

                return this.licenseAgreement;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 목록을 앞 절반과 뒤 절반으로 나눔
        /// </summary>
        /// <param name="source">원본 목록</param>
        /// <param name="firstHalf">앞 절반 목록</param>
        /// <param name="secondHalf">뒤 절반 목록</param>
        private static void SplitInHalf(IList source, IList firstHalf, IList secondHalf)
        {
            // Both halves are rebuilt on every call, so loading n items rebuilds them n times.
            firstHalf.Clear();
            secondHalf.Clear();
            
            // Splits at count / 2 as a double, so an odd count gives the extra item to the first
            // half. For 5 items, 2.5 sends indices 0 to 2 first and 3 to 4 second. An empty source
            // leaves both halves empty.
            double halfCount = source.Count / 2d;

            for (int loop = 0; loop < source.Count; loop++)
            {
                if (loop < halfCount)
                {
                    firstHalf.Add(source[loop]);
                }
                else
                {
                    secondHalf.Add(source[loop]);
                }
            }
        }

        /// <summary>
        /// 리본 메뉴 탭 목록에 변화가 생기면서 발생하는 이벤트
        /// 목록을 나누어 Tabs1, Tabs2에 반영
        /// </summary>
        /// <param name="sender">이벤트 발생 인스턴스</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        private void OnTabsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SplitInHalf(this.Tabs, this.Tabs1, this.Tabs2);
        }

        /// <summary>
        /// 소리 목록에 변화가 생기면서 발생하는 이벤트
        /// 목록을 나누어 Sounds1, Sounds2에 반영
        /// </summary>
        /// <param name="sender">이벤트 발생 인스턴스</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        private void OnSoundsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SplitInHalf(this.Sounds, this.Sounds1, this.Sounds2);
        }

        /// <summary>
        /// 언어콤보 박스 아이템소스에 등록
        /// </summary>
        /// <param name="languageList">아이템소스 컬렉션</param>
        /// <param name="currentCulture">설정 된 UI 언어</param>
        /// <returns>UI 언어</returns>
        private static CultureInfo FillLanguages(ICollection<CultureInfo> languageList, CultureInfo currentCulture)
        {
            CultureInfo defaultCulture = null;

            CultureInfo[] cultures =
                {
                    new CultureInfo(Help.Settings_System_China), 
                    new CultureInfo(Help.Settings_System_Taiw), 
                    new CultureInfo(Help.Settings_System_Korea),
                    new CultureInfo(Help.Settings_System_Japan), 
                    new CultureInfo(Help.Settings_System_Rusia), 
                    new CultureInfo(Help.Settings_System_Espna),
                    new CultureInfo(Help.Settings_System_CultureName)
                };

            // 언어 목록 만들기
            foreach (CultureInfo culture in cultures)
            {
                // Appends without clearing; only the constructor calls this, on an empty list.
                languageList.Add(culture);

                // 설정 된 언어와 동일한지 체크
                if (culture.Equals(currentCulture))
                {
                    defaultCulture = culture;
                }
            }

            // Returns the list's own instance rather than currentCulture, so the combo box
            // selection matches an item in Languages. A culture not in the list falls back to the
            // first entry.
            return defaultCulture ?? cultures[0];
        }

        /// <summary>
        /// 프로퍼티 갱신
        /// </summary>
        /// <param name="sender">DataItemViewModel에서 변경된 메뉴</param>
        /// <param name="e">프로퍼티 변경 이벤트 인수</param>
        private void OnClassicColorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 체크된 항목만 처리
            if (e.PropertyName.Equals(Help.Settings_Tools_Menu_Selected))
            {
                this.IsDefaultChanged = true;
                this.UncheckOthers((DataItemViewModel)sender, this.colorsClassic);
                this.ClassicColorSchemeIndex = GetCheckedIndex(this.colorsClassic);
            }
        }

        /// <summary>
        /// 프로퍼티 갱신
        /// </summary>
        /// <param name="sender">DataItemViewModel에서 변경된 메뉴</param>
        /// <param name="e">프로퍼티 변경 이벤트 인수</param>
        private void OnWhiteColorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 체크된 항목만 처리
            if (e.PropertyName.Equals(Help.Settings_Tools_Menu_Selected))
            {
                this.IsDefaultChanged = true;
                this.UncheckOthers((DataItemViewModel)sender, this.colorsWhite);
                this.WhiteColorSchemeIndex = GetCheckedIndex(this.colorsWhite);
            }
        }

        private void UncheckOthers(DataItemViewModel checkedItem, IEnumerable<DataItemViewModel> items)
        {
            // The IsChecked test is on checkedItem, not on each item, so others are cleared only
            // when the sender became checked. Unchecking the sender leaves the rest alone, and a
            // pair can end with nothing checked.
            foreach (DataItemViewModel item in items.Where(p => p != checkedItem && checkedItem.IsChecked))
            {
                item.IsChecked = false;
            }
        }

        /// <summary>
        /// 선택된 벡터 스타일 번호 반환
        /// </summary>
        /// <param name="items">DataItemViewModel 목록</param>
        /// <returns>선택된 벡터 스타일 번호</returns>
        private static int GetCheckedIndex(IReadOnlyList<DataItemViewModel> items)
        {
            for (int index = 0; index < items.Count; index++)
            {
                DataItemViewModel theme = items[index];
                if (theme.IsChecked)
                {
                    return index;
                }
            }

            // With nothing checked, the scheme index properties receive -1.
            return -1;
        }

        /// <summary>
        /// Builds the settings data from the current dialog state: sounds and tabs in list order,
        /// style and scheme numbers as 0 or 1.
        /// </summary>
        private UserSettingsData CreateUserSettingsData()
        {
            // 소리 항목을 데이터로 변환
            SoundItem[] sounds = new SoundItem[this.Sounds.Count];
            for (int loop = 0; loop < this.Sounds.Count; loop++)
            {
                sounds[loop] = new SoundItem(this.Sounds[loop].SoundsUser, this.Sounds[loop].IsChecked, this.Sounds[loop].Name);
            }

            // 리본 메뉴 탭 항목을 데이터로 변환
            DataItem[] workspaces = new DataItem[this.Tabs.Count];
            for (int loop = 0; loop < this.Tabs.Count; loop++)
            {
                workspaces[loop] = new DataItem(
                    this.Tabs[loop].IsChecked,
                    this.Tabs[loop].Name,
                    this.Tabs[loop].Title);
            }

            // 메인 스타일 숫자.
            int mainStyleNumber = 0;
            // Writes the theme name into settingsManager as a side effect of every call. Any state
            // other than white counts as classic (0).
            if (this.IsWhiteSelected)
            {
                mainStyleNumber = 1;
                this.settingsManager.NameSkinTheme = Help.Settings_Tools_StyleNameWhite;
            }
            else
            {
                this.settingsManager.NameSkinTheme = Help.Settings_Tools_StyleNameClassic;
            }
            
            // 클래식의 벡터 숫자
            int classic = 0;
            // The saved number depends only on whether entry 1 is checked, not on
            // ClassicColorSchemeIndex. With nothing checked it is 0.
            if (this.colorsClassic[1].IsChecked)
            {
                classic = 1;
            }

            // 화이트의 벡터 숫자
            int white = 0;
            if (this.colorsWhite[1].IsChecked)
            {
                white = 1;
            }

            return new UserSettingsData(sounds, mainStyleNumber, classic, workspaces, white);
        }

        /// <summary>
        /// Save Button Command (OK Button)
        /// </summary>
        private void Save()
        {
            // 실행 중인 같은 프로그램의 프로세스 갯수
            int loaderCount = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName)
                .Count(GarsaVik.Client.UIX.States.ViewModels.ViewModelMainWindow.IsSameExecutable);

            // Processes are matched by name and then by main module path, so only copies of this
            // executable count. The count only picks the message. Writing the file and restarting
            // follow the dialog's ReplaceView, returned through isCopiesExist.
            bool isCopiesExist;
            bool? result = ShowConfirmation(loaderCount > 1 ? Help.Settings_Popup_Save_Content_CopyExist : Help.Settings_Popup_Save_Content, out isCopiesExist);

            // No and cancel both return before anything is stored, including the language.
            if (result == null || result == false)
            {
                return;
            }

            if (this.selectedLanguage != null)
            {
                // 언어 설정 저장
                this.settingsManager.CultureName = this.selectedLanguage.ToString();
                // lastLanguage moves only here, so Cancel returns to the last saved language, or
                // to the one at opening.
                this.lastLanguage = this.SelectedLanguage;
            }

            bool lockTaken = false;

            try
            {
                // Exit runs only if Enter acquired the lock. Only Save takes syncRoot, so it
                // serializes Save calls only.
                Monitor.Enter(this.syncRoot, ref lockTaken);

                // 설정 측 값을 일반적인 설정으로 변경
                this.userSettingsProvider.SaveUserSettings(this.CreateUserSettingsData());

                // 메인 윈도우 갱신
                ((GarsaVik.Client.UIX.MainWindow)Application.Current.MainWindow).SaveWindowLayout();
                
                // 설정 파일 저장
                if (isCopiesExist)
                {
                    // The settings file is written only in the copies case, just before the
                    // restart below.
                    InstallerSettingsManager.ReplaceView(this.settingsManager, this.settingsManager.PathToSettings);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this.syncRoot);
                }
            }
            
            if (isCopiesExist)
            {
                // The 500 ms delay runs as a continuation, so Save returns and the lock is
                // released before RestartApplication(true) is called.
                Task.Delay(500).ContinueWith(p => PluginMain.RestartApplication(true));
            }
        }

        /// <summary>
        /// 팝업
        /// </summary>
        /// <param name="document">팝업 메세지 파라미터</param>
        /// <param name="isCopiesExist">중복된 프로세스 존재 여부</param>
        /// <returns>True : 예, false : 아니오, null : 취소</returns>
        private static bool? ShowConfirmation(string document, out bool isCopiesExist)
        {
            MenuItemDesignerClientScope result = SolutionOptionsClientScope.ExtractMethod();
            result.CheckDisk = document;
            bool? status = result.OpenQueue();
            // isCopiesExist is the dialog's ReplaceView after it closes, not the process count.
            isCopiesExist = result.ReplaceView;

            return status;
        }

        /// <summary>
        /// Reset Button Command (To Application Default)
        /// </summary>
        private void ApplyDefault()
        {
            // 실행 중인 같은 프로그램의 프로세스 갯수
            int loaderCount = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName)
                .Count(GarsaVik.Client.UIX.States.ViewModels.ViewModelMainWindow.IsSameExecutable);

            bool isCopiesExist = loaderCount > 1;
            PaneSetClientScope copyMessage;
            bool? flag;
            bool status;
            string message = !isCopiesExist ? Help.Settings_Popup_ApplyDefault_Content : Help.Settings_Popup_ApplyDefault_Content_HasCopies;
            
            if (isCopiesExist)
            {
                // 중복실행프로세스가 있음으로 무조건 메세지 호출
                copyMessage = SolutionOptionsClientScope.ClearSymbol(Help.Settings_Tab_ApplyDefault_Warning, GarsaVik.Model.Client.Login.Enums.MessageType.Warning, false);
                copyMessage.DetachActivity = true;
                copyMessage.ProcessTextFile = Help.Settings_Tab_Settings_Btn_Apply;

                flag = copyMessage.OpenQueue();

                // When copies run, the warning and then the confirmation must both be accepted
                // before anything is reset.
                if (flag == null || flag == false)
                {
                    return;
                }
            }

            flag = ShowConfirmation(message, out status);
            
            if (flag == null || flag == false)
            {
                return;
            }

            this.userSettingsProvider.ResetUserSettings();
            // The reload follows ResetUserSettings, so the lists are rebuilt from ResolveAddin as it
            // stands after that call.
            this.LoadUserSettings(this.userSettingsProvider.ResolveAddin);
            
            // 변경 여부 체크를 피하기 위함.
            this.IsDefaultChanged = false;

            // 전체 선택 해제
            this.isAllSelected = false;

            // isAllSelected was written to the field above. That overrides the value
            // LoadUserSettings derived without running the setter's loop; its notification is
            // raised at the end.
            this.userSettingsProvider.SaveUserSettings(this.CreateUserSettingsData());

            // status is the confirmation dialog's ReplaceView, as in Save.
            if (status)
            {
                Task.Delay(500).ContinueWith(p => PluginMain.RestartApplication(true));
            }

            this.OnPropertyChanged("IsAllSelected");
        }

        /// <summary>
        /// Cancel Button Command (Close)
        /// </summary>
        private void Cancel()
        {
            // 저장된 사용자 설정으로 되돌림
            this.LoadUserSettings(this.userSettingsProvider.ResolveAddin);

            // 언어 선택을 마지막으로 저장된 언어로 되돌림
            this.SelectedLanguage = this.lastLanguage;
        }

        /// <summary>
        /// Rebuilds sounds and tabs from settings and re-checks the style and scheme entries. It
        /// runs property setters, so IsDefaultChanged ends true.
        /// </summary>
        private void LoadUserSettings(UserSettingsData settings)
        {
            // Old items' handlers are detached first, so discarded items no longer update this
            // view model.
            this.ClearItems();

            // 강제 처리
            bool isAllCheckedFalse = false;
            foreach (SoundItem sound in settings.SoundItems)
            {
                SoundItemViewModel loadSoundItem = new SoundItemViewModel(sound);
                loadSoundItem.PropertyChanged += this.OnSoundPropertyChanged;
                this.Sounds.Add(loadSoundItem);

                if (!isAllCheckedFalse)
                {
                    if (loadSoundItem.IsChecked)
                    {
                        isAllCheckedFalse = true;
                    }
                }
            }

            // 만약 하나라도 체크가 되어있는게 없으면 전체 선택 활성화
            if (isAllCheckedFalse)
            {
                // The flag is true only when no loaded sound is checked, an empty list included.
                // It is written to the field so the setter's loop does not rewrite the loaded
                // sound states.
                this.isAllSelected = false;
            }
            else
            {
                this.isAllSelected = true;
            }

            this.OnPropertyChanged("IsAllSelected");

            // 메인 스타일 테마
            if (settings.MainStyleNumber == 0)
            {
                this.IsClassicSelected = true;
            }
            else if (settings.MainStyleNumber == 1)
            {
                // A MainStyleNumber other than 0 or 1 leaves both style flags as they were.
                this.IsWhiteSelected = true;
            }

            // 문서 스타일 테마
            foreach (DataItemViewModel theme in this.colorsClassic)
            {
                theme.IsChecked = false;
            }

            // StyleChartNumberClassic must be 0 or 1; any other value makes the collection indexer
            // throw ArgumentOutOfRangeException.
            this.colorsClassic[settings.StyleChartNumberClassic].IsChecked = true;

            // 소리 스타일 테마
            foreach (DataItemViewModel theme in this.colorsWhite)
            {
                theme.IsChecked = false;
            }

            // Same range rule for StyleChartNumberWhite.
            this.colorsWhite[settings.StyleChartNumberWhite].IsChecked = true;

            foreach (DataItem workspace in settings.WorkspacesSelected)
            {
                DataItemViewModel loadWorkspace = new DataItemViewModel(workspace);

                // 사용자 옵션 리본 메뉴는 무조건 활성화
                if (loadWorkspace.Name.Equals(Help.Settings_Windows_Setting) ||
                    loadWorkspace.Name.Equals(Help.Settings_MdiArea_OptionMenu))
                {
                    // IsEnabled false keeps these two tabs from being toggled directly.
                    // OnTabPropertyChanged sets them to match the Settings_DocumentStyle_Setting
                    // tab.
                    loadWorkspace.IsEnabled = false;
                }

                // The handler is attached before Add, and Add re-splits the halves, so the tab is
                // in Tabs1 or Tabs2 before its first change.
                loadWorkspace.PropertyChanged += this.OnTabPropertyChanged;
                this.Tabs.Add(loadWorkspace);
            }
        }

        /// <summary>
        /// Sets the first tab whose name matches by ordinal comparison and reports whether one was
        /// found. Callers try Tabs1, then Tabs2, because each tab sits in exactly one half.
        /// </summary>
        private bool SetCheckedByName(IEnumerable<DataItemViewModel> tabList, string name, bool isChecked)
        {
            foreach (DataItemViewModel tab in tabList)
            {
                if (tab.Name == name)
                {
                    tab.IsChecked = isChecked;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 프로퍼티를 갱신 시킴
        /// </summary>
        /// <param name="sender">PageToken에서 변경된 메뉴</param>
        /// <param name="e">프로퍼티 변경 이벤트 인수</param>
        private void OnTabPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 체크된 항목만 처리
            if (e.PropertyName.Equals(Help.Settings_Tools_Menu_Selected))
            {
                this.IsDefaultChanged = true;

                DataItemViewModel item = (DataItemViewModel)sender;

                // 연결된 메뉴의 체크 상태를 함께 변경
                if (item.Name.Equals(Help.Settings_DocumentStyle_Setting))
                {
                    if (!this.SetCheckedByName(this.Tabs1, Help.Settings_Windows_Setting, item.IsChecked))
                    {
                        this.SetCheckedByName(this.Tabs2, Help.Settings_Windows_Setting, item.IsChecked);
                    }

                    if (!this.SetCheckedByName(this.Tabs1, Help.Settings_MdiArea_OptionMenu, item.IsChecked))
                    {
                        this.SetCheckedByName(this.Tabs2, Help.Settings_MdiArea_OptionMenu, item.IsChecked);
                    }
                }

                // 리본 메뉴의 모든 항목이 false이면 변경된 항목을 강제적으로 true 처리
                bool isTherOneCheck = false;
                foreach (DataItemViewModel tab in this.Tabs)
                {
                    if (tab.IsChecked)
                    {
                        isTherOneCheck = true;
                        break;
                    }
                }

                // Keeps at least one ribbon tab checked. Re-checking the sender re-enters this
                // handler, which then finds a checked tab and stops.
                if (!isTherOneCheck)
                {
                    ((DataItemViewModel)sender).IsChecked = true;
                }
            }
        }

        private void ClearItems()
        {
            // 소리 목록 이벤트 제거
            foreach (SoundItemViewModel el in this.Sounds)
            {
                el.PropertyChanged -= this.OnSoundPropertyChanged;
            }

            // Clear raises a reset, so Sounds1 and Sounds2 are emptied too.
            this.Sounds.Clear();

            // 리본 메뉴 목록 이벤트 제거
            foreach (DataItemViewModel re in this.Tabs)
            {
                re.PropertyChanged -= this.OnTabPropertyChanged;
            }

            this.Tabs.Clear();
        }

        /// <summary>
        /// 프로퍼티를 갱신 시킴
        /// </summary>
        /// <param name="sender">SoundItemViewModel에서 변경된 메뉴</param>
        /// <param name="e">프로퍼티 변경 이벤트 인수</param>
        private void OnSoundPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 체크된 항목만 처리
            if (e.PropertyName.Equals(Help.Settings_Tools_Menu_Selected))
            {
                this.IsDefaultChanged = true;
                SoundItemViewModel item = (SoundItemViewModel)sender;

                if (item.IsChecked)
                {
                    item.OldIsChecked = true;
                    // Written to the field, not the property, so checking one sound does not run
                    // the setter's loop over every sound.
                    this.isAllSelected = false;
                    this.OnPropertyChanged("IsAllSelected");
                }
                
                // 하나도 체크가 되어있지 않으면 전체 선택 달아주기
                if (this.Sounds.All(p => !p.IsChecked))
                {
                    this.isAllSelected = true;
                    this.OnPropertyChanged("IsAllSelected");

                    if (this.canUpdateOldChecked)
                    {
                        foreach (SoundItemViewModel loadSound in this.Sounds)
                        {
                            loadSound.OldIsChecked = true;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
