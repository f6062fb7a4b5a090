/*
 * Keeps the parameter-editing flags of a testing view in step with a shared testing context that
 * MEF supplies. Once the context is assigned, its change notifications drive the updates. When
 * testing, pausing, the selected program or the environment changes, the code recomputes which
 * parameter controls are enabled and whether the dot animation runs. It rolls back unsaved
 * parameter edits once editing becomes disabled. Its listener for the selected program's own
 * changes is moved from the outgoing program (on PropertyChanging) to the incoming one (on
 * PropertyChanged).
 */
namespace GarsaVik.Client.ViewModel.Testing
{
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;

    using Client.Contracts;

    using GarsaVik.Client.ViewModel.ProgramManagement;
    using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
    using GarsaVik.Model.Client.DataContract.Programming;
    using GarsaVik.Model.Client.Development.ProgramManagement;

    public sealed class TestingParametersViewModel : ParametersViewModelBase
    {
        /// <summary>
        /// The handlers and the SelectedProgram getter all read this field, so they rely on the
        /// import having run first.
        /// </summary>
        private ITestingContext _testingContext;

        public TestingParametersViewModel()
        {
        }

        /// <summary>
        /// MEF assigns this during composition, and the setter subscribes to both change events, so
        /// the assigned context must not be null.
        /// </summary>
        [Import]
        public ITestingContext TestingContext
        {
            get
            {
                return _testingContext;
            }

            set
            {
                _testingContext = value;

                _testingContext.PropertyChanged += TestingContextOnPropertyChanged;
                _testingContext.PropertyChanging += TestingContextOnPropertyChanging;
            }
        }

        public override IProgramInfoVm SelectedProgram
        {
            get
            {
                return _testingContext.SelectedProgram;
            }
        }

        /// <summary>
        /// This runs before the context replaces its program, so the handler is detached from the
        /// old program while that program is still reachable.
        /// </summary>
        private void TestingContextOnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedProgram" && _testingContext.SelectedProgram != null)
            {
                _testingContext.SelectedProgram.PropertyChanged -= SelectedProgramOnPropertyChanged;
            }
        }

        private void TestingContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsTesting" || e.PropertyName == "IsPaused" || e.PropertyName == "SelectedProgram" || e.PropertyName == "SelectedEnvironmentVm")
            {
                UpdateIsParametersEnabled();
               
                // For example, if the selected set has id 5 and the applied set has id 3, the
                // program is asked to reset its unsaved changes once editing is disabled.
                if (!IsParametersEnabled && SelectedProgram != null && SelectedProgram.SelectedParameterSet.Id != SelectedProgram.AppliedParameterSet.Id)
                {
                    SelectedProgram.ResetUnsavedParametersChanges();
                }
            }

            if (e.PropertyName == nameof(_testingContext.IsTesting) || e.PropertyName == nameof(_testingContext.SelectedEnvironmentVm) || e.PropertyName == nameof(_testingContext.SelectedInfo))
            {
                UpdateIsDotAnimationEnabled();
            }

            if (e.PropertyName == nameof(_testingContext.SelectedProgram))
            {
                if (_testingContext.SelectedProgram != null)
                {
                    _testingContext.SelectedProgram.PropertyChanged += SelectedProgramOnPropertyChanged;
                }

                OnPropertyChanged("SelectedProgram");
            }
        }

        private void SelectedProgramOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedParameterSet")
            {
                UpdateIsDotAnimationEnabled();
            }
        }

        private void UpdateIsParametersEnabled()
        {
            if (_testingContext == null)
            {
                return;
            }

            // Parameter sets stay editable unless no program is selected, or a non-info program is
            // under active, unpaused testing in a started environment that contains the selected
            // info.
            var isParamSetEnabled = true;
            if (_testingContext.SelectedProgram == null)
            {
                isParamSetEnabled = false;
            }
            else if (!_testingContext.SelectedProgram.IsInfo && _testingContext.SelectedEnvironmentVm != null && _testingContext.SelectedEnvironmentVm.WasStarted
                && _testingContext.SelectedInfo != null && _testingContext.SelectedEnvironmentVm.Infos.Any(x => x.Id == _testingContext.SelectedInfo.Id)
                && !_testingContext.IsPaused && _testingContext.IsTesting)
            {
                isParamSetEnabled = false;
            }

            // If the started environment is currently executing, this overrides the result above
            // and parameters are enabled again.
            var result = _testingContext.SelectedEnvironmentVm != null && _testingContext.SelectedEnvironmentVm.WasStarted
                         && _testingContext.SelectedEnvironmentVm.Status == ExecutionStatus.Executing;

            IsParametersEnabled = isParamSetEnabled || result;
            IsSetOfParametersEnabled = IsParametersEnabled;

            // Set actions are available whenever testing is stopped or paused.
            IsSetActionsEnabled = (!_testingContext.IsTesting || _testingContext.IsPaused);

            // If the environment was started but is not executing, parameters are editable only
            // while paused, and the parameter-set choice is locked.
            if (_testingContext.SelectedEnvironmentVm != null && _testingContext.SelectedEnvironmentVm.WasStarted
                && _testingContext.SelectedEnvironmentVm.Status != ExecutionStatus.Executing)
            {
                IsParametersEnabled = _testingContext.IsPaused;
                IsSetOfParametersEnabled = false;
            }
        }

        private void UpdateIsDotAnimationEnabled()
        {
            // The animation runs only while testing, when the selected environment contains the
            // selected info and the program's applied set equals its selected set.
            IsDotAnimationEnabled = _testingContext.IsTesting && _testingContext.SelectedEnvironmentVm != null && _testingContext.SelectedEnvironmentVm.Infos.Contains(_testingContext.SelectedInfo) && _testingContext.SelectedProgram != null && _testingContext.SelectedProgram.AppliedParameterSet == _testingContext.SelectedProgram.SelectedParameterSet;
        }

        protected override void OnDispose()
        {
            // Detaching here stops the shared context from calling back into this disposed view
            // model.
            _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;

            base.OnDispose();
        }
    }
}
