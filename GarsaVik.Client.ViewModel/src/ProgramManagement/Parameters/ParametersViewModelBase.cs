/*
 * Base for the parameter panels. It exposes lazily created commands that create, delete and apply
 * parameter sets of SelectedProgram, which each derived class supplies, plus change-notifying
 * flags that views bind to. Each command's CanExecute callback holds its rules, and the Execute
 * callbacks show confirmation or warning dialogs through SolutionOptionsClientScope before
 * changing the program's sets.
 */
using Common.UI;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Login.Enums;
using System.Windows.Input;
using CommonResources = GarsaVik.Common.UI.ResourcesLocalization.Resources;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters
{
    /// <summary>
    /// Provides base properties and logic for parameters view models.
    /// </summary>
    public abstract class ParametersViewModelBase : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Max number of allowed parameter sets.
        /// </summary>
        protected const int MaxParameterSets = 16;
        private ViewDockPosition _dockPosition;
        private ICommand _newSetCommand;
        private ICommand _deleteSetCommand;
        private ICommand _applySetCommand;
        private bool _isDotAnimationEnabled;
        private bool _isParametersEnabled;
        private bool _isSetOfParametersEnabled;
        /// <summary>
        /// The only flag that starts true; the other enabled flags start false until a derived
        /// class sets them.
        /// </summary>
        private bool _isSetActionsEnabled = true;

        #endregion

        #region Constructors
        protected ParametersViewModelBase()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read by every command callback; while it is null, each CanExecute returns false.
        /// </summary>
        public abstract IProgramInfoVm SelectedProgram { get; }

        /// <see cref="ApplySetExecute"/>
        public ICommand ApplySetCommand
        {
            // Created on first read and cached, so bindings always get the same command instance;
            // the same pattern applies to the other two commands.
            get { return _applySetCommand ?? (_applySetCommand = new DelegateCommand(ApplySetExecute, ApplySetCanExecute)); }
        }

        /// <see cref="NewSetExecute"/>
        public ICommand NewSetCommand
        {
            get { return _newSetCommand ?? (_newSetCommand = new DelegateCommand(NewSetExecute, NewSetCanExecute)); }
        }

        /// <see cref="DeleteSetExecute"/>
        public ICommand DeleteSetCommand
        {
            get { return _deleteSetCommand ?? (_deleteSetCommand = new DelegateCommand(DeleteSetExecute, DeleteSetCanExecute)); }
        }

        /// <summary>
        /// Stores dock position.
        /// We do not persist this value ourselves, but rather pass it to the publish/request mechanism
        /// within parent control for the purpose of saving layout upon control close.
        /// </summary>
        public ViewDockPosition DockPosition
        {
            get { return _dockPosition; }
            set
            {
                // Skipping equal values avoids redundant PropertyChanged notices; the flag setters
                // below follow the same rule.
                if (_dockPosition == value)
                    return;

                _dockPosition = value;
                OnPropertyChanged("DockPosition");
            }
        }

        /// <summary>
        /// Gets whether new parameters set can be created.
        /// </summary> 
        public virtual bool CanCreate
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether parameters set can be deleted.
        /// </summary> 
        public virtual bool CanDelete
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether assurance check can be used with parameters.
        /// </summary> 
        public virtual bool IsTestingMode
        {
            get { return true; }
        }

        public bool IsDotAnimationEnabled
        {
            get { return _isDotAnimationEnabled; }
            set
            {
                if (_isDotAnimationEnabled == value)
                    return;

                _isDotAnimationEnabled = value;
                OnPropertyChanged("IsDotAnimationEnabled");
            }
        }

        /// <summary>
        /// Stores flag of enabling/disabling parameters.
        /// </summary>
        public bool IsParametersEnabled
        {
            get { return _isParametersEnabled; }
            set
            {
                if (_isParametersEnabled == value)
                    return;
                    
                _isParametersEnabled = value;
                OnPropertyChanged("IsParametersEnabled");
            }
        }
         
        /// <summary>
        /// Stores flag of enabling/disabling set of parameter controls.
        /// </summary>
        public bool IsSetOfParametersEnabled
        {
            get { return _isSetOfParametersEnabled; }
            set
            {
                if (_isSetOfParametersEnabled == value)
                    return;
                    
                _isSetOfParametersEnabled = value;
                OnPropertyChanged("IsSetOfParametersEnabled");
            }
        }

        /// <summary>
        /// Stores flag of enabling/disabling set of actions control.
        /// </summary>
        public bool IsSetActionsEnabled
        {
            get { return _isSetActionsEnabled; }
            set
            {
                if (_isSetActionsEnabled == value)
                    return;

                _isSetActionsEnabled = value;
                OnPropertyChanged("IsSetActionsEnabled");
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Callback to create new parameters set.
        /// </summary>
        private bool NewSetCanExecute()
        {
            // A new set is offered only when the program's current parameter values hold unsaved
            // changes.
            return SelectedProgram != null && SelectedProgram.IsParametersChanged;
        }

        /// <summary>
        /// Create new parameters set
        /// </summary>
        private void NewSetExecute()
        {
            // Re-checks the rule because Execute can be called without CanExecute having been
            // consulted.
            if (NewSetCanExecute() == false)
                return;

            // With 16 sets already present a new one is refused, and the warning names the program
            // type, the program header and the limit.
            if (SelectedProgram.ParameterSets.Count >= MaxParameterSets)
            {
                string programTypeName = SelectedProgram.ProgramType == ProgramType.Indicator
                    ? Resources.ParametersViewModelBase_NewParameterSet_Indicator
                    : Resources.ParametersViewModelBase_NewParameterSet_TradeSystem;

                string message = string.Format(Resources.ParametersViewModelBase_NewParameterSet_MaxSetsWarning, programTypeName, SelectedProgram.Header, MaxParameterSets);
                ((ActivityResolverClientScope)SolutionOptionsClientScope.ClearSymbol(message, MessageType.Warning, false)).OpenQueue();
                return;
            }
            // Displaying dialog for condition and auto - publish.
            var dialog = SolutionOptionsClientScope.SortSolution();
            var dialogResult = ((ActivityResolverClientScope)dialog).OpenQueue();
            // Only an explicit true result proceeds; any other dialog result cancels.
            if (dialogResult == true)
            {
                //create new parameter set
                var newSet = SelectedProgram.CreateNewSet(dialog.ViewCondition, dialog.PublishSolution);
                // The set is added before it is selected, so the selection always refers to a set
                // already in ParameterSets.
                SelectedProgram.AddParameterSet(newSet);
                SelectedProgram.SelectedParameterSet = newSet;
            }
        }

        /// <summary>
        /// Callback to delete new parameters set.
        /// </summary>
        private bool DeleteSetCanExecute()
        {
            // Deletion needs a selected set that is neither the applied set nor the default one.
            if (SelectedProgram == null || SelectedProgram.SelectedParameterSet == null)
                return false;

            if (SelectedProgram.SelectedParameterSet != null
                && SelectedProgram.AppliedParameterSet != null
                && (SelectedProgram.SelectedParameterSet == SelectedProgram.AppliedParameterSet))
                return false;

            if (SelectedProgram.SelectedParameterSet.IsDefault == true)
                return false;

            return true;
        }

        /// <summary>
        /// Delete new parameters set.
        /// </summary>
        private void DeleteSetExecute()
        {
            // Kept in a local so the comparisons after RemoveParameterSet still refer to the
            // removed set.
            var ps = SelectedProgram.SelectedParameterSet;
            string message = string.Format(Resources.TestingParameters_DeleteParametersSet_ConfirmationMessage, ps.Title, ps.CreatedDate);

            var dialog = SolutionOptionsClientScope.ClearSymbol(message, MessageType.Query, false);
            dialog.ProcessTextFile = CommonResources.Dialogs_Common_Btn_Delete;
            dialog.DetachActivity = true;
            ((ActivityResolverClientScope)dialog).InsertDatabase = CommonResources.Dialogs_Common_Title_Delete;
            var result = ((ActivityResolverClientScope)dialog).OpenQueue();
            if (result == true)
            {
                SelectedProgram.RemoveParameterSet(ps);
                // If the removed set was the applied one, the first remaining set is applied; this
                // needs at least one set left. Otherwise only unsaved edits are discarded.
                if (ps == SelectedProgram.AppliedParameterSet)
                    SelectedProgram.ApplyParameterSet(SelectedProgram.ParameterSets[0]);
                else
                    SelectedProgram.ResetUnsavedParametersChanges();
            }
        }

        /// <summary>
        /// Callback to apply selected parameters set.
        /// </summary>
        private bool ApplySetCanExecute()
        {
            // Applying is refused without a program, while a trade system is active, without a
            // selection, or when the selection is already the applied set, compared by reference.
            if (SelectedProgram == null)
                return false;

            var ts = SelectedProgram as TradeSystemExVm;
            if (ts != null && ts.IsActive == true)
                return false;

            var set = SelectedProgram.SelectedParameterSet;
            return set != null && !ReferenceEquals(set, SelectedProgram.AppliedParameterSet);
        }

        /// <summary>
        /// Apply selected parameters set.
        /// </summary>
        private void ApplySetExecute()
        {
            // Applies the selection as is and relies on ApplySetCanExecute having been checked
            // first.
            SelectedProgram.ApplyParameterSet(SelectedProgram.SelectedParameterSet);
        }
        #endregion
    }
}
