/*
 * Holds the shared state of the script-editing page: the two imported services, a set of command
 * slots, the active editor and the latest compile results. The class creates no commands and runs
 * no logic of its own. Other code assigns the commands and reads them back; ProgrammingViewModel,
 * for example, replaces CompileCommand and SendToTestCommand when it receives this context. A
 * compile fills CompilationOutputs and CompiledBinaries, and a send to test resets
 * CompiledBinaries to null. Each setter reports its change through
 * ViewModelBase.OnPropertyChanged, passing the property name as a string literal.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;


using Client.ProgramSettings;
using Common.UI;

using Model.Client;
using System.Collections.ObjectModel;

namespace GarsaVik.Client.ViewModel.Programming
{
    /// <summary>
    /// Контекст страницы разработки торговых роботов.
    /// </summary>
    [Export(typeof(IProgrammingContext))]
    public sealed class ProgrammingContext : ViewModelBase, IProgrammingContext
    {
        #region Fields
        /// <summary>
        /// Both dependencies come in through the importing constructor and never change afterwards.
        /// </summary>
        private readonly IProgramSettings _programSettings;
        private readonly IUserProcessingContext _userProcessor;

        /// <summary>
        /// Each command field stays null until some caller assigns it through its property, because
        /// the constructor sets none of them.
        /// </summary>
        private ICommand _newScriptCommand;
        private ICommand _newScriptFromExistingCommand;
        private ICommand _copyScriptCommand;
        private ICommand _deleteScriptCommand;
        private ICommand _openFileCommand;
        private ICommand _saveFileCommand;
        private ICommand _saveAsFileCommand;
        private ICommand _saveSpecificFileCommand;
        private ICommand _loadFileCommand;

        /// <summary>
        /// Null means no file is active, and ProgrammingViewModel then disables compiling and
        /// sending to test.
        /// </summary>
        private EditorViewModel _activeEditor;

        private ICommand _compileCommand;

        /// <summary>
        /// Starts as null and stays null until the first compile, so a view bound to it must handle
        /// a missing list.
        /// </summary>
        private ObservableCollection<CompilationOutput> _compilationOutputs;

        private ICommand _gotoErrorCommand;
        private ICommand _closeFileCommand;
        private ICommand _closeAllCommand;
        private ICommand _closeAllButThisCommand;

        /// <summary>
        /// Filled by each compile and reset to null after a send to test, so its value tells
        /// whether a fresh compile result is waiting.
        /// </summary>
        private ProgramBinary[] _compiledBinaries;
        private ICommand _sendToTestCommand;
        private ICommand _openFindWindowCommand;
        #endregion

        /// <summary>
        /// Инициализирует новый экземпляр класса ProgrammingContext.
        /// </summary>
        [ImportingConstructor]
        public ProgrammingContext(IProgramSettings programSettings, IUserProcessingContext userProcessor)
        {
            // Neither argument is checked, so a null dependency is stored and later handed out as
            // is.
            _programSettings = programSettings;
            _userProcessor = userProcessor;
        }


        #region IProgrammingContext Members

        public IProgramSettings ProgramSettings
        {
            get { return _programSettings; }
        }

        public IUserProcessingContext UserProcessor
        {
            get { return _userProcessor; }
        }

        /// <summary>
        /// Every command property below follows one pattern: it raises PropertyChanged only when a
        /// different instance is assigned, so assigning the same command again is a no-op.
        /// </summary>
        public ICommand NewScriptCommand
        {
            get { return _newScriptCommand; }
            set
            {
                // ICommand is an interface, so this comparison is by reference: two separate
                // command objects with the same behaviour still count as different and raise a
                // notification.
                if (_newScriptCommand == value)
                    return;

                _newScriptCommand = value;
                // The literal must match the property name exactly. If the property is renamed and
                // this string is not, bindings stop refreshing and no error is raised.
                OnPropertyChanged("NewScriptCommand");
            }
        }

        public ICommand NewScriptFromExistingCommand
        {
            get { return _newScriptFromExistingCommand; }
            set
            {
                if (_newScriptFromExistingCommand == value)
                    return;

                _newScriptFromExistingCommand = value;
                OnPropertyChanged("NewScriptFromExistingCommand");
            }
        }

        public ICommand CopyScriptCommand
        {
            get { return _copyScriptCommand; }
            set
            {
                if (_copyScriptCommand == value)
                    return;

                _copyScriptCommand = value;
                OnPropertyChanged("CopyScriptCommand");
            }
        }

        public ICommand DeleteScriptCommand
        {
            get { return _deleteScriptCommand; }
            set
            {
                if (_deleteScriptCommand == value)
                    return;

                _deleteScriptCommand = value;
                OnPropertyChanged("DeleteScriptCommand");
            }
        }

        /// <summary>
        /// InitialLoadFiles in ProgrammingViewModel runs this once for each remembered file it
        /// finds, passing the file and false.
        /// </summary>
        public ICommand OpenFileCommand
        {
            get { return _openFileCommand; }
            set
            {
                if (_openFileCommand == value)
                    return;

                _openFileCommand = value;
                OnPropertyChanged("OpenFileCommand");
            }
        }

        /// <summary>
        /// The close-tab handler passes the file found for the tab under the mouse, together with
        /// true. That file can be null when neither repository knows the id.
        /// </summary>
        public ICommand CloseFileCommand
        {
            get { return _closeFileCommand; }
            set
            {
                if (_closeFileCommand == value)
                    return;

                _closeFileCommand = value;
                OnPropertyChanged("CloseFileCommand");
            }
        }

        /// <summary>
        /// Run with a null parameter by the view model's close-all handler.
        /// </summary>
        public ICommand CloseAllCommand
        {
            get { return _closeAllCommand; }
            set
            {
                if (_closeAllCommand == value)
                    return;

                _closeAllCommand = value;
                OnPropertyChanged("CloseAllCommand");
            }
        }

        /// <summary>
        /// Unlike the close-tab handler, the view model runs this only after it has found the file.
        /// </summary>
        public ICommand CloseAllButThisCommand
        {
            get { return _closeAllButThisCommand; }
            set
            {
                if (_closeAllButThisCommand == value)
                    return;

                _closeAllButThisCommand = value;
                OnPropertyChanged("CloseAllButThisCommand");
            }
        }

        /// <summary>
        /// A compile runs this with a null parameter first, so whatever it does to the active file
        /// happens before the compiler reads the source.
        /// </summary>
        public ICommand SaveFileCommand
        {
            get { return _saveFileCommand; }
            set
            {
                if (_saveFileCommand == value)
                    return;

                _saveFileCommand = value;
                OnPropertyChanged("SaveFileCommand");
            }
        }

        public ICommand SaveAsFileCommand
        {
            get { return _saveAsFileCommand; }
            set
            {
                if (_saveAsFileCommand == value)
                    return;

                _saveAsFileCommand = value;
                OnPropertyChanged("SaveAsFileCommand");
            }
        }

        /// <summary>
        /// The compiler receives a callback that runs this with a particular file, so the compiler
        /// can have a file saved before it reads it.
        /// </summary>
        public ICommand SaveSpecificFileCommand
        {
            get { return _saveSpecificFileCommand; }
            set
            {
                if (_saveSpecificFileCommand == value)
                    return;

                _saveSpecificFileCommand = value;
                OnPropertyChanged("SaveSpecificFileCommand");
            }
        }

        public ICommand LoadFileCommand
        {
            get { return _loadFileCommand; }
            set
            {
                if (_loadFileCommand == value)
                    return;

                _loadFileCommand = value;
                OnPropertyChanged("LoadFileCommand");
            }
        }

        /// <summary>
        /// Both compile and send-to-test depend on this value. A binding that relies on
        /// PropertyChanged to refresh their can-execute state refreshes only when a different
        /// editor is assigned.
        /// </summary>
        public EditorViewModel ActiveEditor
        {
            get { return _activeEditor; }
            set
            {
                if (_activeEditor == value)
                    return;

                _activeEditor = value;
                OnPropertyChanged("ActiveEditor");
            }
        }

        /// <summary>
        /// Replaced each time ProgrammingViewModel receives this context. Its can-execute check is
        /// whether ActiveEditor is non-null.
        /// </summary>
        public ICommand CompileCommand
        {
            get { return _compileCommand; }
            set
            {
                if (_compileCommand == value)
                    return;

                _compileCommand = value;
                OnPropertyChanged("CompileCommand");
            }
        }

        /// <summary>
        /// Changes the view should see are made by assigning a new collection; that raises the
        /// change notification for the whole list.
        /// </summary>
        public ObservableCollection<CompilationOutput> CompilationOutputs
        {
            get { return _compilationOutputs; }
            set
            {
                // Also a reference comparison: a new collection holding the same outputs as the
                // old one still notifies.
                if (_compilationOutputs == value)
                    return;

                _compilationOutputs = value;
                OnPropertyChanged("CompilationOutputs");
            }
        }

        public ICommand GotoErrorCommand
        {
            get { return _gotoErrorCommand; }
            set
            {
                if (_gotoErrorCommand == value)
                    return;

                _gotoErrorCommand = value;
                OnPropertyChanged("GotoErrorCommand");
            }
        }

        /// <summary>
        /// Replaced along with CompileCommand. It is enabled only when the first compiled binary
        /// matches the unchanged active editor and is not an install/uninstall program.
        /// </summary>
        public ICommand SendToTestCommand
        {
            get { return _sendToTestCommand; }
            set
            {
                if (_sendToTestCommand == value)
                    return;

                _sendToTestCommand = value;
                OnPropertyChanged("SendToTestCommand");
            }
        }

        public ICommand OpenFindWindowCommand
        {
            get { return _openFindWindowCommand; }
            set
            {
                if (_openFindWindowCommand == value)
                    return;

                _openFindWindowCommand = value;
                OnPropertyChanged("OpenFindWindowCommand");
            }
        }

        /// <summary>
        /// Unlike the other setters, this one has no equality check, so setting null twice still
        /// notifies. Readers must allow null or an empty array.
        /// </summary>
        public ProgramBinary[] CompiledBinaries
        {
            get { return _compiledBinaries; }
            set
            {
                _compiledBinaries = value;
                OnPropertyChanged("CompiledBinaries");
            }
        }

        /// <summary>
        /// Auto-property without change notification, so bindings are not told when it changes.
        /// </summary>
        public SourceFile SelectedSource { get; set; }
        #endregion
    }
}
