/*
 * Declares the bindable state of a source-editing workspace: ICommand properties for file actions,
 * compiling and sending to test, plus the active editor, compilation outputs, compiled binaries
 * and selected source file. It extends INotifyPropertyChanged, so a view can follow property
 * changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Client.ProgramSettings;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace GarsaVik.Client.ViewModel.Programming
{
    /// <summary>
    /// Almost every command is settable; ProgramSettings and UserProcessor are read-only.
    /// </summary>
    public interface IProgrammingContext : INotifyPropertyChanged
    {
        ICommand NewScriptCommand { get; set; }
        ICommand NewScriptFromExistingCommand { get; set; }
        ICommand CopyScriptCommand { get; set; }
        ICommand DeleteScriptCommand { get; set; }
        ICommand OpenFileCommand { get; set; }
        ICommand CloseFileCommand { get; set; }
        ICommand CloseAllCommand { get; set; }
        ICommand CloseAllButThisCommand { get; set; }
        ICommand SaveFileCommand { get; set; }
        ICommand SaveAsFileCommand { get; set; }
        ICommand SaveSpecificFileCommand { get; set; }
        ICommand LoadFileCommand { get; set; }
        EditorViewModel ActiveEditor { get; set; }
        ICommand CompileCommand { get; set; }
        /// <summary>
        /// The whole collection can be replaced through the setter, so a view bound to the old
        /// instance sees the new one only if the implementer raises PropertyChanged for it.
        /// </summary>
        ObservableCollection<global::Model.Client.CompilationOutput> CompilationOutputs { get; set; }
        ICommand GotoErrorCommand { get; set; }
        ICommand SendToTestCommand { get; set; }

        /// <summary>
        /// An array raises no notifications when its elements change, so only assigning a new array
        /// can be announced through PropertyChanged.
        /// </summary>
        global::Model.Client.ProgramBinary[] CompiledBinaries { get; set; }

        global::Model.Client.ProgramSourceFile SelectedSource { get; set; }

        IProgramSettings ProgramSettings { get; }
        global::Model.Client.IUserManager UserProcessor { get; }
        ICommand OpenFindWindowCommand { get; set; }
    }
}
