/*
 * Drives the programming explorer tree. It builds four root folders: custom and standard trade
 * systems, and custom and standard indicators. Each folder is filled from the user or the example
 * source repository, filtered by its program type. When ProgrammingContext is imported, its setter
 * wires create, copy, delete and double-click commands into the context and subscribes to its
 * PropertyChanged, which OnDispose later removes. New and copied files pass through AddNew, which
 * registers them in the user repository and the matching folder, and then get their text through
 * SetContent. After every add, delete and root build, the custom folders are shown or collapsed
 * from the user repository's counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Client.Contracts;
using GarsaVik.Common.NormeRix.NormeRix;
using GarsaVik.Common.UI.Windows;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Client.ViewModel.Programming.Common;
using GarsaVik.Client.ViewModel.Programming.Popups;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Log;
using Model;
using Model.Client;
using Common.UI;

namespace GarsaVik.Client.ViewModel.Programming
{
    /// <summary>
    /// Программирование. Проводник.
    /// </summary>
    public sealed class ProgrammingExplorerViewModel : FileExplorerViewModelBase
    {
        /// <summary>
        /// Text prefixes searched for in source lines to find the attribute that carries a
        /// program's display name; the indicator prefix also decides the type of a file created
        /// from existing code.
        /// </summary>
        private const string TradeSysAttr = "[TradeSystem(";
        private const string IndicatorAttr = "[Indicator(";

        /// <summary>
        /// Assigned only through the ProgrammingContext setter, which also registers the commands
        /// and the change handler.
        /// </summary>
        private IProgrammingContext _programmingContext;

        /// <summary>
        /// контроллер логирования
        /// </summary>
        private readonly ISystemLog _systemLog;

        /// <summary>
        /// Создает экземпляр класса ProgrammingExplorerViewModel
        /// </summary>
        /// <param name="eventManager">менеджер событий, должен не допустить обработку событий при закрытии окна</param>
        /// <param name="selectedItemheader">заголовок последнего выбранного файла</param>
        /// <param name="systemLog">контроллер логирования</param>
        public ProgrammingExplorerViewModel(IEventManager eventManager, string selectedItemheader, ISystemLog systemLog) : base(eventManager, selectedItemheader)
        {
            _systemLog = systemLog;
        }
        

        #region User and Example Source Repository

        /// <summary>
        /// Holds user-owned sources; every add, remove and content write in this class goes here,
        /// and SetFolderVisibility counts its files.
        /// </summary>
        [Import]
        private IUserSourceRepository UserSourceRepository { get; set; }

        /// <summary>
        /// Read only in LoadItems, to fill the two standard folders.
        /// </summary>
        [Import]
        private IExampleSourceRepository ExampleSourceRepository { get; set; }

        #endregion

        /// <summary>
        /// Контекст среды разработки
        /// </summary>
        [Import]
        public IProgrammingContext ProgrammingContext
        {
            get { return _programmingContext; }
            // The field is stored before InitializeContext runs, because InitializeContext reads
            // the ProgrammingContext property and would otherwise see the previous value.
            private set
            {
                _programmingContext = value;
                // A static copy, so the delegate returned by GetDragData can reach the context
                // without holding this view model.
                DragDtoGetterHelper.ProgrammingContext = value;
                InitializeContext();
            }
        }

        /// <summary>
        /// Признак показывать ли кнопку "Удалить"
        /// </summary>
        public override bool IsDeleteButtonVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Признак показывать ли кнопку "Копировать"
        /// </summary>
        public override bool IsCopyButtonVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Следует ли разрешить перетаскивать уровень в виде графического объекта
        /// </summary>
        public override bool IsDragEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Получить сериализуемый объект, который необходимо отправить по месту назначения
        /// </summary>
        /// <returns>Сериализуемый объект</returns>
        public override object GetDragData()
        {
            // контекст, чтобы иметь возможность закрывать открытые исходные файлы в текущем копьютере
            return new Func<object>(DragDtoGetterHelper.GetContext);
        }

        /// <summary>
        /// GetDragData hands out a delegate to the static GetContext, so the payload refers to no
        /// instance; the context is read when the delegate is invoked, not when the drag starts.
        /// </summary>
        [Serializable]
        private sealed class DragDtoGetterHelper
        {
            /// <summary>
            /// Shared by all instances, so it returns the context that was assigned most recently.
            /// </summary>
            public static IProgrammingContext ProgrammingContext { get; set; }

            public static IProgrammingContext GetContext()
            {
                return ProgrammingContext;
            }
        }

        #region Override methods

        /// <summary>
        /// Инициализирует исходный код.
        /// </summary>
        private void InitializeContext()
        {
            // The two creation commands are built with a null can-execute argument; copy and
            // delete get their own checks.
            ProgrammingContext.NewScriptCommand = new DelegateCommand(NewScriptCommandExecute, null);
            ProgrammingContext.NewScriptFromExistingCommand = new TwoArgumentCommand<string, string>(NewScriptFromExistingCommand, null);
            ProgrammingContext.CopyScriptCommand = new DelegateCommand(CopyScriptCommandExecute, CanCopyScript);
            ProgrammingContext.DeleteScriptCommand = new DelegateCommand(DeleteScriptCommandExecute, CanDeleteScript);
            // The base class's Delete and Copy commands are the same objects as the context's, so
            // both places use the CanDeleteScript and CanCopyScript checks.
            DeleteCommand = ProgrammingContext.DeleteScriptCommand;
            CopyCommand = ProgrammingContext.CopyScriptCommand;
            DoubleClickCommand = new DelegateCommand(DoubleClickExecute, DoubleClickCanExecute);

            // Removed again in OnDispose.
            ProgrammingContext.PropertyChanged += ProgrammingContextOnPropertyChanged;
        }

        private void ProgrammingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ActiveEditor changes are handled; a null editor, for example after the last tab
            // closes, leaves the selection as it is.
            if (e.PropertyName == "ActiveEditor")
            {
                // при переключении вкладок в окне script, выделять соответствующий файл в проводнике
                if (ProgrammingContext.ActiveEditor == null)
                    return;

                // The editor and the tree items are matched by entity Id. The first matching item
                // is selected and the search stops.
                Guid sourceId = ((DomainEntity)ProgrammingContext.ActiveEditor.Model).Id;
                foreach (SourceTreeViewItem child in EnumeratePrograms<SourceTreeViewItem>())
                {
                    // Items without a source file are skipped before their Id is read.
                    if (DomainEntity.AreNotEqual(child.SourceFile, null) && ((DomainEntity)child.SourceFile).Id == sourceId)
                    {
                        SelectedFileTreeView = child;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Двойное нажатие
        /// </summary>
        /// <returns></returns>
        public bool DoubleClickCanExecute()
        {
            // A selection that is not a SourceTreeViewItem cannot be opened; otherwise the answer
            // comes from the context's OpenFileCommand for that item's file.
            SourceTreeViewItem treeViewItem = SelectedFileTreeView as SourceTreeViewItem;
            if (treeViewItem == null)
                return false;
            return ProgrammingContext.OpenFileCommand.CanExecute(treeViewItem.SourceFile);
        }

        /// <summary>
        /// Элемент был выбран
        /// </summary>
        protected override void OnItemSelected()
        {
            // Only non-folder items with a source file update SelectedSource and
            // IsSelectedStrategy. A trade system sets true, an indicator false and a library null,
            // while any other type keeps the previous value.
            SourceTreeViewItem item = SelectedFileTreeView as SourceTreeViewItem;
            if (item != null && !item.IsFolder && DomainEntity.AreNotEqual(item.SourceFile, null))
            {
                ProgrammingContext.SelectedSource = item.SourceFile;
                switch (item.SourceFile.Type)
                {
                    case GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.TradeSystem:
                        IsSelectedStrategy = true;
                        break;
                    case GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Indicator:
                        IsSelectedStrategy = false;
                        break;
                    case GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Library:
                        IsSelectedStrategy = null;
                        break;
                }
                // Raised after the switch even when the value did not change.
                OnPropertyChanged("IsSelectedStrategy");
            }

            // Runs for every selection, folders included, so a folder selection also hides the
            // secondary icon on all items.
            RefreshItemData();
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Формирует Root элементы.
        /// </summary>
        protected override IEnumerable<FileTreeViewItem> BuildRootItems()
        {
            // Yields the roots in a fixed order: custom trade systems, standard trade systems,
            // custom indicators, standard indicators. IsExample selects the repository that
            // LoadItems uses.
            FileTreeViewItem customTradeSystemFolder = CreateEmptyItem();
            customTradeSystemFolder.FileType = Common.FileType.Folder;
            customTradeSystemFolder.IsExample = false;
            customTradeSystemFolder.ProgramType = GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.TradeSystem;
            customTradeSystemFolder.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_CustomTradeSystems;
            yield return customTradeSystemFolder;

            FileTreeViewItem standardTradeSystemFolder = CreateEmptyItem();
            standardTradeSystemFolder.FileType = Common.FileType.Folder;
            standardTradeSystemFolder.IsExample = true;
            standardTradeSystemFolder.ProgramType = GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.TradeSystem;
            standardTradeSystemFolder.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_StandardTradeSystems;
            yield return standardTradeSystemFolder;

            FileTreeViewItem customIndicatorFolder = CreateEmptyItem();
            customIndicatorFolder.FileType = Common.FileType.Folder;
            customIndicatorFolder.IsExample = false;
            customIndicatorFolder.ProgramType = GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Indicator;
            customIndicatorFolder.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_CustomIndicators;
            yield return customIndicatorFolder;

            FileTreeViewItem standardIndicatorFolder = CreateEmptyItem();
            standardIndicatorFolder.FileType = Common.FileType.Folder;
            standardIndicatorFolder.IsExample = true;
            standardIndicatorFolder.ProgramType = GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Indicator;
            standardIndicatorFolder.Header = ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_StandardIndicators;
            yield return standardIndicatorFolder;


            // Because this is an iterator, this line runs only after the caller has pulled all
            // four folders. SetFolderVisibility then looks them up in Items with Single, so
            // exactly one matching custom folder must already be there.
            SetFolderVisibility();
        }
        #endregion

        #region Help methods
       
        /// <summary>
        /// Обновить информацию об элементе.
        /// </summary>
        private void RefreshItemData()
        {
            // Clears the secondary icon on every program item and then sets it on the selected
            // item only when that item is not a folder, so at most one item shows it.
            foreach (var child in EnumeratePrograms<SourceTreeViewItem>())
            {
                child.IsSecondaryIconVisible = false;
            }

            
            SourceTreeViewItem selectedItem = SelectedFileTreeView as SourceTreeViewItem;
            if (selectedItem != null && !selectedItem.IsFolder)
            {
                selectedItem.IsSecondaryIconVisible = true;
            }
        }

        /// <summary>
        /// Двойное нажатие по файлу.
        /// </summary>
        public void DoubleClickExecute()
        {
            // Opens the selected item's file with false as the second argument; a newly created
            // script is opened with true.
            SourceTreeViewItem item = SelectedFileTreeView as SourceTreeViewItem;
            if (item == null)
                return;
            CommandExecutionExtensions.SplitAddin<ProgramSourceFile, bool>(ProgrammingContext.OpenFileCommand, item.SourceFile, false);
        }
        
        /// <summary>
        /// Any occurrence of "[Indicator(" anywhere in the text makes the file an indicator;
        /// everything else becomes a trade system, and a library is never detected here. For
        /// example, text containing [Indicator("MA")] gives an indicator. A null text throws at
        /// Contains.
        /// </summary>
        private void NewScriptFromExistingCommand(string codeFromFile, string fileName)
        {
            ProgramType programType = ProgramType.TradeSystem;
            if (codeFromFile.Contains(IndicatorAttr))
                programType = ProgramType.Indicator;

            ProgramSourceFile newSource = new ProgramSourceFile(fileName, programType, false);
            // The file is added to the repository and the tree before its content is written, and
            // only then is it selected and opened.
            FileTreeViewItem treeViewItem = AddNew(newSource);

            UserSourceRepository.SetContent(newSource, codeFromFile);

            SelectedFileTreeView = treeViewItem;
            CommandExecutionExtensions.SplitAddin<ProgramSourceFile, bool>(ProgrammingContext.OpenFileCommand, newSource, false);
        }

        /// <summary>
        /// Команда "Создать"
        /// </summary>
        private void NewScriptCommandExecute()
        {
            // Shows a modal creation dialog 530 wide that sizes its height to the content and is
            // owned by the main window.
            _systemLog.WriteEvent(LogEvent.PtCreateSourceSelected);
            CreateProgramViewModel viewModel = new CreateProgramViewModel(UserSourceRepository);
            CreateProgramView view = new CreateProgramView(viewModel);
            BaseWindowWrapper vwWrapper = new BaseWindowWrapper { Content = view, Header = ResourcesLocalization.Resources.CreateProgramView_WindowTitle };
            BaseWindow wnd = new BaseWindow
            {
                Content = vwWrapper,
                Width = 530,
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.Height
            };

            bool? result = wnd.ShowDialog();
            // ShowDialog returns a nullable bool; a cancelled or closed dialog (false or null)
            // creates nothing.
            if (result == true)
            {
                // The trimmed title is written back, so the name check, the file name and the
                // template all use the same text.
                viewModel.Title = viewModel.Title.Trim();
                // Name clashes are checked only within the selected program type.
                ProgramSourceFile existingSource = UserSourceRepository.GetByName(viewModel.Title, viewModel.SelectedProgramType);
                ProgramSourceFile newSource = new ProgramSourceFile(viewModel.Title, viewModel.SelectedProgramType, false);
                // On a clash a warning is shown and the dialog is opened again through a recursive
                // call with a new view model. The return keeps this call from creating anything,
                // and each further clash adds one more level of recursion.
                if (DomainEntity.AreNotEqual(existingSource, null))
                {
                    _systemLog.WriteEvent(LogEvent.PtOverwritingQueried, viewModel.Title);

                    string text = String.Format(ResourcesLocalization.Resources.CreateProgram_FileExists_Warning, viewModel.Title);
                    PaneSetClientScope dialog = SolutionOptionsClientScope.ClearSymbol(text, GarsaVik.Model.Client.Login.Enums.MessageType.Warning, false);
                    dialog.OpenQueue();
                    NewScriptCommandExecute();

                    return;
                }

                // The file is registered in the repository and the tree before its generated text
                // is written.
                FileTreeViewItem treeViewItem = AddNew(newSource);

                // The templates are format strings: {0} is the display name in the attribute and
                // {1} is the class name. Doubled braces become single braces, so {{0}} inside
                // Print ends up as {0} in the generated code. Every type that is neither trade
                // system nor indicator gets the library template, which uses only {1}.
                string content = newSource.Type == ProgramType.TradeSystem ?
                    @"using System;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.TradeSystems
{{
    [TradeSystem(""{0}"")]
    public class {1} : TradeSystem
    {{
        // Simple parameter example
        [Parameter(""Some comment"", DefaultValue = ""Hello, world!"")]
        public string CommentText {{ get; set; }}

        protected override void Init()
        {{
            // Event occurs once at the start of the strategy
            Print(""Starting TS on account: {{0}}, comment: {{1}}"", this.Account.Number, CommentText);
        }}        

        protected override void NewQuote()
        {{
            // Event occurs on every new quote
        }}
        
        protected override void NewBar()
        {{
            // Event occurs on every new bar
        }}
        
        protected override void PositionChanged(IPosition position, ModificationType type)
        {{
            // Event occurs on every change of the positions
            if (type==ModificationType.Closed)
            {{
                Print(""Position {{0}} was closed at price {{1}}"", position.Number, position.ClosePrice);
            }}
        }}
    }}
}}"
                    : newSource.Type == ProgramType.Indicator ?
                    @"using System;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Indicators
{{
    [Indicator(""{0}"")]
    public class {1} : Indicator
    {{
        [Series(""Result"")]
        public IIndicatorSeries Result {{ get; set; }} 

        protected override void Calculate(int index)
        {{
            // calculate
        }}
    }}
}}"
                    :
                    @"using System;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Libralies
{{
    public class {1}
    {{
        public string Test() 
        {{
            return ""Hello, world!"";
        }}
    }}
}}";

                // Builds a class name: every character other than Latin or Cyrillic letters,
                // digits, spaces and underscores is removed, then spaces become underscores. For
                // example, "My TS #2" becomes "My_TS_2".
                string shortName = Regex.Replace(newSource.Name, "[^A-Za-z0-9 _А-Яа-я]", "").Replace(" ", "_");
                // The prefix is TS for a trade system, Ind for an indicator and Lib otherwise.
                string shortPrefix = newSource.Type == ProgramType.TradeSystem ? "TS" : newSource.Type == ProgramType.Indicator ? "Ind" : "Lib";
                // An empty result becomes the bare prefix, and a name that starts with a digit
                // gets the prefix and an underscore. For example, the trade system "5 min" becomes
                // "TS_5_min".
                if (string.IsNullOrEmpty(shortName))
                {
                    shortName = shortPrefix;
                }
                else if (Char.IsNumber(shortName.First()))
                {
                    shortName = shortPrefix + "_" + shortName;
                }

                // The display name fills {0} and the sanitised class name fills {1}.
                UserSourceRepository.SetContent(newSource, String.Format(content, newSource.Name, shortName));

                SelectedFileTreeView = treeViewItem;
                // The only open call in this class that passes true.
                CommandExecutionExtensions.SplitAddin<ProgramSourceFile, bool>(ProgrammingContext.OpenFileCommand, newSource, true);

                // The log gets the name of the file on disk rather than the display title.
                _systemLog.WriteEvent(LogEvent.PtSourceFileCreated, newSource.FileInfo.Name);
            }
        }

        /// <summary>
        /// Collects name, size and creation time of both files for the replace dialog. A new file
        /// without FileInfo counts as size 0, created at the current UTC time, while the old file
        /// must have FileInfo. Returns true only when the dialog result is true.
        /// </summary>
        private bool ShowReplaceMessage(ProgramSourceFile oldFile, ProgramSourceFile newFile)
        {
            string oldName = oldFile.Name;
            string newName = newFile.Name;
            long oldSize = oldFile.FileInfo.Length;
            long newSize = newFile.FileInfo == null ? 0 : newFile.FileInfo.Length;
            DateTime oldDate = oldFile.FileInfo.CreationTime;
            DateTime newDate = newFile.FileInfo == null ? DateTime.UtcNow : newFile.FileInfo.CreationTime;
            return ControlLoaderClientScope.ClearSymbol(oldName, newName, oldSize, newSize, oldDate, newDate).OpenQueue() == true;
        }

        /// <summary>
        /// Можно скопировать.
        /// </summary>
        private bool CanCopyScript()
        {
            // Any non-folder item can be copied, examples included; deletion also excludes
            // examples.
            return SelectedFileTreeView != null && !SelectedFileTreeView.IsFolder;
        }

        /// <summary>
        /// Returns null when the line lacks the hook. Otherwise any earlier "//copy of" tail is cut
        /// off, the text between the first two quotes is replaced by the new name, and every
        /// occurrence of the original line in the content is replaced. For example,
        /// [Indicator("MA")] copied as "MA2" becomes [Indicator("MA2")] //copy of "MA".
        /// </summary>
        private string CheckAndChange(string line, string hook, string copiedFromSourceName, string newSourceName, string contentToCopy)
        {
            if (line.Contains(hook))
            {
                string indicatorAttribute = line;
                if (indicatorAttribute.Contains("//copy of"))
                    indicatorAttribute = indicatorAttribute.Remove(indicatorAttribute.IndexOf("//copy of", StringComparison.Ordinal));

                // With no quote, IndexOf gives -1 and startIndex becomes 0, so the check below
                // skips the rename.
                int startIndex = indicatorAttribute.IndexOf('\"') + 1;
                int endIndex = indicatorAttribute.IndexOf('\"', startIndex) - 1;

                // A one-character name makes endIndex equal startIndex, so it is kept. An empty
                // name ("") gives a zero-length removal, and the new name is inserted.
                if (endIndex != startIndex && startIndex > 0 && endIndex > 0)
                {
                    indicatorAttribute = indicatorAttribute
                        .Remove(startIndex, endIndex - startIndex + 1)
                        .Insert(startIndex, newSourceName);
                }

                // The result is non-null even when the line does not appear in contentToCopy, so
                // the caller stops after the first hook line in either case.
                return contentToCopy.Replace(
                    line,
                    string.Format("{0} {1} \"{2}\"", indicatorAttribute, "//copy of", copiedFromSourceName));
            }
            return null;
        }

        /// <summary>
        /// Scans the source file on disk line by line, not the passed content, for the first line
        /// that contains the attribute prefix. Trade systems use the trade-system prefix and every
        /// other type the indicator prefix. If no line matches before the end of the file, the
        /// content is returned unchanged.
        /// </summary>
        private string ChangeCopy(ProgramSourceFile source, string contentToCopy, string newName)
        {
            FileStream reader = new FileStream(source.FileInfo.FullName, FileMode.Open, FileAccess.Read);

            // Disposing the StreamReader also closes the underlying FileStream.
            using (StreamReader srClassName = new StreamReader(reader))
            {
                string classDefinition;
                do
                {
                    classDefinition = srClassName.ReadLine();

                    if (classDefinition == null)
                        break;

                    string contentWithCopyInfo = CheckAndChange(
                        classDefinition,
                        source.Type == ProgramType.TradeSystem ? TradeSysAttr : IndicatorAttr,
                        source.Name,
                        newName,
                        contentToCopy);
                    // Stops at the first line that produced a rewrite.
                    if (!string.IsNullOrEmpty(contentWithCopyInfo))
                    {
                        contentToCopy = contentWithCopyInfo;
                        break;
                    }
                } while (true);
            }
            reader.Close();

            return contentToCopy;
        }

        /// <summary>
        /// Копировать.
        /// </summary>
        private void CopyScriptCommandExecute()
        {
            SourceTreeViewItem item = SelectedFileTreeView as SourceTreeViewItem;
            if (item == null) // Если нет файла, ничего не делать.
                return;

            ProgramSourceFile source = item.SourceFile;
            // The destination folder always comes from the user repository, even when an example
            // is copied.
            string targetDir = UserSourceRepository.GetLocation(source.Type); // Формирую директорию для копирования.

            // Splitting on any parenthesised group and keeping part [0] takes the text before the
            // first "(". For example, "MyTS (2)" gives "MyTS", so copies of copies count against
            // the same base name.
            Regex reg = new Regex(@"\(.*?\)");
            string itemHeaderTrimmed = reg.Split(item.Header.ToString())[0].Trim();
            int maxCopyNumber = 0;
            // Only user files of the same type whose base name matches are considered, so copying
            // an example counts only the user's earlier copies.
            foreach (ProgramSourceFile s in UserSourceRepository.GetByType(source.Type).Where(s => reg.Split(s.Name)[0].Trim() == itemHeaderTrimmed).ToList())
            {
                // Matches "(", digits and one more character at the end of the name. For example,
                // "MyTS (4)" gives "(4)", and the parsed number is 4.
                Match match = Regex.Match(s.Name, @"\((\d+).$", RegexOptions.CultureInvariant);
                if (!string.IsNullOrWhiteSpace(match.Value))
                {
                    int copyNumber;
                    if (Int32.TryParse(match.Value.Trim().Replace("(", "").Replace(")", ""), out copyNumber))
                    {
                        if (copyNumber > maxCopyNumber)
                            maxCopyNumber = copyNumber;
                    }
                }
            }
            // One above the largest number found, or 1 when none. For example, existing "MyTS" and
            // "MyTS (4)" give 5.
            maxCopyNumber++;
            string newName = itemHeaderTrimmed + " " + String.Format(ResourcesLocalization.Resources.ProgrammingExplorerViewModel_CopySuffix, maxCopyNumber);

            // The proposed name is only a default; the name edited in the dialog is the one used
            // below.
            CreateCopyViewModel viewModel = new CreateCopyViewModel(targetDir, source, UserSourceRepository) { NewName = newName };
            CreateCopyView view = new CreateCopyView(viewModel);
            BaseWindowWrapper vwWrapper = new BaseWindowWrapper { Content = view, Header = ResourcesLocalization.Resources.CreateCopyView_WindowTitle };
            BaseWindow wnd = new BaseWindow
            {
                Content = vwWrapper,
                Width = 425,
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.Height
            };

            bool? result = wnd.ShowDialog();

            if (result == true)
            {
                // Trimmed before it is used as both the file name and the attribute name.
                viewModel.NewName = viewModel.NewName.Trim();
                ProgramSourceFile newSource = new ProgramSourceFile(viewModel.NewName, source.Type, false);

                // The content comes from the repository, while ChangeCopy finds the attribute line
                // by reading the source's file on disk.
                var oldContent = UserSourceRepository.GetContent(source);
                AddNew(newSource);

                // Unlike creation, the copy is neither selected nor opened here.
                var contentToCopy = ChangeCopy(source, oldContent, viewModel.NewName);

                UserSourceRepository.SetContent(newSource, contentToCopy);
            }
        }


        /// <summary>
        /// Можно удалить
        /// </summary>
        private bool CanDeleteScript()
        {
            // Folders and example files cannot be deleted; DeleteScriptCommandExecute repeats the
            // same test.
            return SelectedFileTreeView != null && !SelectedFileTreeView.IsFolder && !SelectedFileTreeView.IsExample;
        }

        /// <summary>
        /// Удалить
        /// </summary>
        private void DeleteScriptCommandExecute()
        {
            // Asks for confirmation, deletes, then selects a neighbour in the same folder. For
            // example, in a three-item folder, deleting index 2 selects index 1, while deleting
            // index 0 selects the item that moved into index 0. Deleting the only item selects
            // nothing here.
            FileTreeViewItem selectedEtem = SelectedFileTreeView;

            if (selectedEtem != null)
            {
                if (!selectedEtem.IsFolder && !selectedEtem.IsExample)
                {
                    string fileName = selectedEtem.Header.ToString();

                    if (!ShowDeleteMessage(fileName, selectedEtem.FileType))
                        return;

                    SourceTreeViewItem parent = (selectedEtem.Parent as SourceTreeViewItem);
                    // Position and count are read before deletion, because Delete removes the item
                    // from the parent's list.
                    int indexInList = parent == null ? 0 : parent.Items.IndexOf(selectedEtem);
                    int folderSize = parent == null ? 0 : parent.Items.Count;

                    Delete((SourceTreeViewItem)selectedEtem);
                    // A null parent gives a size of 0, which skips the reselection.
                    if (folderSize > 1)
                    {
                        if (folderSize == indexInList + 1)
                        {
                            indexInList = indexInList - 1;
                        }
                        SelectedFileTreeView = (FileTreeViewItem)parent.Items.GetItemAt(indexInList);
                    }
                }
            }
        }

        /// <summary>
        /// Сообщение перед удалением.
        /// </summary>
        private bool ShowDeleteMessage(string fileName, Common.FileType fileType)
        {
            // Raises a sound event before the question dialog appears.
            DomainEventManager.SearchStream(new SoundRequestedEvent(SoundsUser.VaSemesterEnd));

            // File types other than indicator, library and system leave this null, and the
            // concatenation below turns null into empty text.
            string itemTypeString = null;
            switch (fileType)
            {
                case Common.FileType.Indicator:
                    itemTypeString = ResourcesLocalization.Resources.Programming_Dialogs_Message_Delete_Indicator;
                    break;
                case Common.FileType.Library:
                    itemTypeString = ResourcesLocalization.Resources.Programming_Dialogs_Message_Delete_Library;
                    break;
                case Common.FileType.System:
                    itemTypeString = ResourcesLocalization.Resources.Programming_Dialogs_Message_Delete_System;
                    break;
            }

            // Produces the delete prompt, a colon, a line break, then the type word, the file name
            // and a question mark.
            string message = ResourcesLocalization.Resources.Programming_Dialogs_Message_Delete + ":" + Environment.NewLine + itemTypeString + " " + fileName + "?";
            PaneSetClientScope dialog = SolutionOptionsClientScope.ClearSymbol(message, GarsaVik.Model.Client.Login.Enums.MessageType.Question, false);
            dialog.InsertDatabase = ResourcesLocalization.Resources.Dialog_Deletion;
            dialog.ProcessTextFile = ResourcesLocalization.Resources.Dialog_Btn_Delete;
            dialog.DetachActivity = true;
            // Only an explicit true result confirms the deletion.
            return dialog.OpenQueue() == true;
        }

        /// <summary>
        /// Загружает элементы.
        /// </summary>
        protected override object[] LoadItems(FileTreeViewItem rootItem)
        {
            // Example folders are filled from the example repository and the others from the user
            // repository, each filtered by the folder's program type.
            if (rootItem.IsExample)
                return ExampleSourceRepository.GetByType(rootItem.ProgramType).Cast<object>().ToArray();
            else
                return UserSourceRepository.GetByType(rootItem.ProgramType).Cast<object>().ToArray();
        }

        /// <summary>
        /// Создает пустой элемент.
        /// </summary>
        protected override FileTreeViewItem CreateEmptyItem()
        {
            // Folders and files share SourceTreeViewItem, so the casts to that type elsewhere also
            // succeed for folders, which is why those paths check IsFolder or SourceFile.
            return new SourceTreeViewItem();
        }

        /// <summary>
        /// Создает элемент.
        /// </summary>
        protected override FileTreeViewItem CreateItem(object item)
        {
            // Anything that is not a ProgramSourceFile, null included, raises
            // NotSupportedException.
            var fileEntity = item as ProgramSourceFile;
            if (DomainEntity.AreEqual(fileEntity, null))
                throw new NotSupportedException("Only source files are supported");
            return new SourceTreeViewItem(fileEntity);
        }

        /// <summary>
        /// Добавляет.
        /// </summary>
        private FileTreeViewItem AddNew(ProgramSourceFile file)
        {
            FileTreeViewItem item = CreateItem(file);
            // At most one root folder matches the example flag and type; a library has none,
            // since BuildRootItems creates no library folder, so it is not shown in the tree.
            FileTreeViewItem folder = Items.SingleOrDefault(i => i.IsExample == file.IsStandard && i.ProgramType == file.Type);

            // The file goes into the repository even when no folder shows it.
            UserSourceRepository.Add(file);

            if (folder != null)
            {
                folder.Items.Add(item);
                // Re-sorted after each insert so the new item takes its ordered place.
                SortItems(folder.Items);
            }

            // Recomputed so the first custom file of a type makes its folder visible.
            SetFolderVisibility();

            return item;
        }

        /// <summary>
        /// Удаляет.
        /// </summary>
        private void Delete(ProgramSourceFile file)
        {
            // Получить папку.
            FileTreeViewItem folder = Items.Single(i => i.IsExample == file.IsStandard && i.ProgramType == file.Type);
            // Получить файл.
            SourceTreeViewItem item = folder.Items.OfType<SourceTreeViewItem>().Single(i => i.SourceFile.Name.Equals(file.Name, StringComparison.InvariantCultureIgnoreCase));

            // Single throws unless exactly one folder matches the flag and type and exactly one
            // item in it has the name, compared case-insensitively; a library has no folder here.
            Delete(item);
        }

        /// <summary>
        /// Удаление.
        /// </summary>
        /// <param name="item"></param>
        private void Delete(SourceTreeViewItem item)
        {
            ProgramSourceFile file = item.SourceFile;

            // Закрыть файл.
            CommandExecutionExtensions.SplitAddin<ProgramSourceFile, bool>(ProgrammingContext.CloseFileCommand, file, false);

            // The context's CloseFileCommand is run before the file leaves the repository, so an
            // open editor for it is handled first.
            SourceTreeViewItem parent = (item.Parent) as SourceTreeViewItem;
            UserSourceRepository.Remove(file);
            if (parent != null)
                parent.Items.Remove(item);
            // Deleting the last custom file of a type collapses its folder.
            SetFolderVisibility();
        }
        /// <summary>
        /// Показывает или скрывает папки.
        /// </summary>
        private void SetFolderVisibility()
        {
            // Only the two custom folders change visibility; standard folders keep theirs. Single
            // throws unless each custom folder is already in Items exactly once.
            FileTreeViewItem customTradingSystemFolder = Items.Single(i => i.FileType == Common.FileType.Folder && !i.IsExample && i.ProgramType == GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.TradeSystem);
            FileTreeViewItem customIndicatorFolder = Items.Single(i => i.FileType == Common.FileType.Folder && !i.IsExample && i.ProgramType == GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Indicator);

            // Counts come from the repository, not from the tree items.
            int customTradingSystemCount = UserSourceRepository.GetByType(GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.TradeSystem).Count;
            int customIndicatorCount = UserSourceRepository.GetByType(GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Indicator).Count;

            customTradingSystemFolder.Visibility = customTradingSystemCount > 0 ? Visibility.Visible : Visibility.Collapsed;
            customIndicatorFolder.Visibility = customIndicatorCount > 0 ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// Освободить ресурсы.
        /// </summary>
        protected override void OnDispose()
        {
            // The handler added by InitializeContext is removed before the base class cleans up.
            ProgrammingContext.PropertyChanged -= ProgrammingContextOnPropertyChanged;
            base.OnDispose();
        }
    }
}
