/*
 * Drives the IDE page for writing trading systems and indicators: it reopens saved source files,
 * compiles the active editor, hands compiled binaries to the testing page and runs the tab-closing
 * commands. Imports arrive through property setters, and two setters have side effects: setting
 * ProgrammingContext rebinds its compile and send-to-test commands to this object, and setting
 * UserSourceRepository builds the compiler from whatever ExampleSourceRepository holds at that
 * moment. Opening and closing of files is reported back through the two delegates given to the
 * constructor. The tab commands act on the file most recently recorded by SetMouseFocusFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Common.UI;

using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;

using Model.Client;
using Model;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.Testing;

namespace GarsaVik.Client.ViewModel.Programming
{


    /// <summary>
    /// Страница IDE разработки алгоритмов торговли и индикаторов
    /// </summary>
    public sealed class ProgrammingViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Null until the UserSourceRepository setter runs OnRepositoriesInitialized, so compiling
        /// before that point dereferences null.
        /// </summary>
        private IProgramCompiler _compiler;

        private IProgrammingContext _programmingContext;

        private IUserSourceRepository _userSourceRepository;

        /// <summary>
        /// Ids of files to reopen. Each Count() call enumerates the sequence afresh, so
        /// CloseAllButThisCanExecute sees its current contents.
        /// </summary>
        private readonly IEnumerable<Guid> _filesToOpen;

        /// <summary>
        /// Invoked by RegisterOpenedFile with the id of a file that was opened.
        /// </summary>
        private readonly Action<Guid> _addFileAction;

        /// <summary>
        /// Invoked by RegisterClosedFile with the id of a file that was closed.
        /// </summary>
        private readonly Action<Guid> _removeFileAction;

        private readonly ISystemLog _systemLog;
        #endregion

        /// <summary>
        /// Инициализирует новый экземпляр класса ProgrammingViewModel.
        /// </summary>
        public ProgrammingViewModel(IEnumerable<Guid> filesToOpen, Action<Guid> addFileAction, Action<Guid> removeFileAction, ISystemLog systemLog)
        {
            _filesToOpen = filesToOpen;
            _addFileAction = addFileAction;
            _removeFileAction = removeFileAction;
            _systemLog = systemLog;
            this.CloseTabCommand = new DelegateCommand(this.CloseTabExecute, null);
            this.ClosaAllTabsCommand = new DelegateCommand(this.CloseAllTabsExecute, null);
            // This command is enabled only while _filesToOpen holds more than one id. For example,
            // two ids enable it and one id disables it.
            this.CloseAllButThisCommand = new DelegateCommand(this.CloseAllButThisExecute, this.CloseAllButThisCanExecute);
        }

        #region Properties

        #region Injects

        [Import]
        public Client.ViewModel.Testing.ITestingContext TestingContext { get; private set; }

        /// <summary>
        /// Контекст страницы разработки торговых роботов.
        /// </summary>
        [Import]
        public IProgrammingContext ProgrammingContext
        {
            get { return _programmingContext; }
            // Assigning the context immediately replaces its CompileCommand and SendToTestCommand
            // with commands bound to this view model.
            private set
            {
                _programmingContext = value;
                OnContextInitialized();
            }
        }

        /// <summary>
        /// Репозиторий демо-файлов.
        /// </summary>
        [Import]
        public IExampleSourceRepository ExampleSourceRepository { get; set; }

        /// <summary>
        /// Репозиторий пользовательских исходников.
        /// </summary>
        [Import]
        public IUserSourceRepository UserSourceRepository
        {
            get { return _userSourceRepository; }
            // Assigning the repository rebuilds the compiler, which also reads
            // ExampleSourceRepository at this moment.
            set
            {
                _userSourceRepository = value;
                OnRepositoriesInitialized();
            }
        }

        [Import]
        public IProgramManagementRepository TesterRepository { get; set; }

        [Import]
        public IBinariesRepository ProgramManagementRepository { get; set; }

        [Import]
        public IProgramManagementContext ProgramManagementContext { get; set; }

        #endregion

        public System.Windows.Input.ICommand CloseTabCommand { get; private set; }

        public System.Windows.Input.ICommand ClosaAllTabsCommand { get; private set; }

        public System.Windows.Input.ICommand CloseAllButThisCommand { get; private set; }

        /// <summary>
        /// Id of the tab targeted by the close commands. It stays Guid.Empty until
        /// SetMouseFocusFile is called.
        /// </summary>
        private Guid _mouseFocusFileGuid;
        #endregion

        #region Methods

        /// <summary>
        /// Выполняет первоначальную загрузку файлов исходных кодов в редактор.
        /// </summary>
        public void InitialLoadFiles()
        {
            // An empty list returns before either repository is queried.
            if (_filesToOpen.Count() == 0)
                return;

            var userFiles = this.UserSourceRepository.FindAll();
            var demoFiles = this.ExampleSourceRepository.FindAll();

            foreach (var guid in _filesToOpen)
            {
                // User files win over demo files that share the same id. Ids found in neither
                // repository are skipped without notice.
                var file = userFiles.FirstOrDefault(x => x.Id == guid) ?? demoFiles.FirstOrDefault(x => x.Id == guid);
                if (file != null)
                    this.ProgrammingContext.OpenFileCommand.ExecuteIfCan(file, false);
            }
        }

        public void RegisterOpenedFile(Guid guid)
        {
            _addFileAction.Invoke(guid);
        }

        public void RegisterClosedFile(Guid guid)
        {
            _removeFileAction.Invoke(guid);
        }

        private void OnContextInitialized()
        {
            this.ProgrammingContext.CompileCommand = new DelegateCommand(this.CompileCommandExecute, this.HasActiveEditor);
            this.ProgrammingContext.SendToTestCommand = new DelegateCommand(this.SendToTestCommandExecute, this.CanSendToTest);
        }

        private void OnRepositoriesInitialized()
        {
            // The save callback reads the _programmingContext field when the compiler invokes it,
            // not when the compiler is built.
            _compiler = new ProgramCompiler(_userSourceRepository, ExampleSourceRepository, new CommandVerifier(), _systemLog, delegate (SourceFile file)
            {
                _programmingContext.SaveSpecificFileCommand.ExecuteIfCan(file);
            });
        }

        private bool HasActiveEditor()
        {
            return ProgrammingContext.ActiveEditor != null;
        }


        /// <summary>
        /// Sending requires an active editor, a testing context and at least one compiled binary.
        /// The first binary must not be InstallUninstall, and it must belong to the active editor's
        /// file with no edits since the last compile.
        /// </summary>
        private bool CanSendToTest()
        {
            if (!HasActiveEditor() || TestingContext == null)
                return false;

            var outputs = this.ProgrammingContext.CompiledBinaries;
            if (outputs == null || outputs.Length == 0)
                return false;

            var binary = outputs[0];
            if (binary.Type == GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.InstallUninstall)
                return false;


            var editor = ProgrammingContext.ActiveEditor;

            return editor.Model.Id == binary.Id && !editor.HasChangesAfterCompilation;
        }

        private void CompileCommandExecute()
        {
            // The context's save command runs first. The active editor's model is then logged by
            // file name and compiled.
            _programmingContext.SaveFileCommand.ExecuteIfCan(null);
            _systemLog.Write(LogEvent.CompileSourceCode, _programmingContext.ActiveEditor.Model.FileInfo.Name);
            var output = _compiler.Compile(_programmingContext.ActiveEditor.Model);

            _programmingContext.CompilationOutputs = new System.Collections.ObjectModel.ObservableCollection<CompilationOutput>(output.Outputs);
            _programmingContext.CompiledBinaries = output.CompiledFiles;

            // Clearing the flag lets CanSendToTest succeed for the binaries just produced.
            _programmingContext.ActiveEditor.HasChangesAfterCompilation = false;
        }

        private void SendToTestCommandExecute()
        {

            // Only the first compiled binary selects the log events and the confirmation text. All
            // binaries are still sent and checked for conflicts.
            var title = this.ProgrammingContext.CompiledBinaries[0];
            string program;
            string mes;
            LogEvent startLogEvent, endLogEvent;
            switch(title.Type)
            {
                // The info name is overwritten with the binary's name, and that name then labels
                // the log entries and messages.
                case ProgramType.Indicator:
                    ((IndicatorBinary)title).IndicatorInfo.Name = title.Name;
                    program = ((IndicatorBinary)title).IndicatorInfo.Name;
                    startLogEvent = LogEvent.ReplaceIndicatorInTest;
                    endLogEvent = LogEvent.ReplaceIndicatorInTestSucceeded;
                    mes = ResourcesLocalization.Resources.ReplaceBinariesManager_SendToTestConfirmation_Indicator;
                    break;
                case ProgramType.Trade:
                    ((TradeSystemBinary)title).TradeSystemInfo.Name = title.Name;
                    program = ((TradeSystemBinary)title).TradeSystemInfo.Name;
                    startLogEvent = LogEvent.ReplaceTradersystemInTest;
                    endLogEvent = LogEvent.ReplaceTradersystemInTestSucceeded;
                    mes = ResourcesLocalization.Resources.ReplaceBinariesManager_SendToTestConfirmation_Strategy;
                    break;
                // Any other type, such as InstallUninstall, returns before anything is logged.
                default: return;
            }
            _systemLog.Write(startLogEvent, program);
            // If any testing tab already holds a program with this id, an information box is shown
            // instead. The end event is then written and nothing is sent.
            if (TestingContext.TabControlItems.Any(tab => ((TestingEnvironmentVm)tab.Tag).Infos.Any(x => x.Id == title.Id)))
            {
                var message = string.Format(ResourcesLocalization.Resources.ReplaceBinariesManager_Cannot_SendToTest_Dialog, program);
                message.ToMessageBox(MessageType.Information, false).SortSolution();
                _systemLog.Write(endLogEvent, program);
                return;
            }
            
            // Each compiled binary is looked up by id in the tester repository. Every match
            // becomes an (old, new) pair. For example, three binaries with one existing match give
            // one conflict.
            var conflicts = this.ProgrammingContext.CompiledBinaries
                .Select(newFile => new {newFile, oldFile = this.TesterRepository.FindBy(newFile.Id)})
                .Where(c => c.oldFile != null)  
                .Select(c => new Tuple<ProgramBinary, ProgramBinary>(c.oldFile, c.newFile)).ToList();

            // With no conflicts a plain confirmation is asked; otherwise the overwrite prompt
            // lists the pairs. Declining either one logs the end event and stops.
            if (conflicts.Count == 0)
            {
                if (!ReplaceBinariesManager.ConfirmationMessage(title, mes, ""))
                {
                    _systemLog.Write(endLogEvent, program);
                    return;
                }
            }                
            else
            {
                if(!ReplaceBinariesManager.OverwriteFilesMessage(conflicts.ToArray(), false))
                {
                    _systemLog.Write(endLogEvent, program);
                    return;
                }
            }

            // After the binaries are handed to testing, they are cleared so CanSendToTest stays
            // false until the next compile.
            TestingContext.AddProgramCommand.ExecuteIfCan(this.ProgrammingContext.CompiledBinaries);
            this.ProgrammingContext.CompiledBinaries = null;
        }

        #region Commands handlers

        private void CloseTabExecute()
        {
            // The user repository is searched before the demo one. The result may be null and is
            // passed to CloseFileCommand as is.
            var file = UserSourceRepository.FindBy(_mouseFocusFileGuid) ?? ExampleSourceRepository.FindBy(_mouseFocusFileGuid);
            ProgrammingContext.CloseFileCommand.ExecuteIfCan(file, true);
        }
        private bool CloseTabCanExecute()
        {
            return true;
        }

        private void CloseAllButThisExecute()
        {
            // Here a null lookup result skips the command entirely.
            var file = UserSourceRepository.FindBy(_mouseFocusFileGuid) ?? ExampleSourceRepository.FindBy(_mouseFocusFileGuid);
            if(file != null)
                _programmingContext.CloseAllButThisCommand.ExecuteIfCan(file);
        }

        private bool CloseAllButThisCanExecute()
        {
            // This counts the ids currently in _filesToOpen rather than the tabs the context has
            // open.
            return _filesToOpen.Count() > 1;
        }

        private void CloseAllTabsExecute()
        {
            // Passes null to the context's CloseAllCommand.
            _programmingContext.CloseAllCommand.ExecuteIfCan(null);
        }

        #endregion

        /// <summary>
        /// Records which file the close-tab commands will act on.
        /// </summary>
        public void SetMouseFocusFile(Guid guid)
        {
            _mouseFocusFileGuid = guid;
        }
        #endregion
    }
}
