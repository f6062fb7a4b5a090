/*
 * Keeps the program view models' data provider in step with the tester's selected environment. The
 * testing context is injected through an import, and its change events are subscribed to at that
 * point. Before the selection changes, the handler is detached from the old environment. After it
 * changes, Reinit points the converter model at the new environment's data provider. If the new
 * environment has no ProgramEnvironment yet, Reinit runs again once that property is set.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using GarsaVik.Client.ViewModel.ProgramManagement;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Testing
{
    /// <summary>
    /// Менеджер моделей представления программ для тестера.
    /// </summary>
    [Export(typeof(TesterProgramsVmManager))]
    public sealed class TesterProgramsVmManager : ProgramsVmManager
    {
        /// <summary>
        /// Assigned only by the imported property setter, then read by every handler and by
        /// OnDispose.
        /// </summary>
        private ITestingContext _testingContext;

        public TesterProgramsVmManager(FileConverterFunctionType manager, IEventManager eventManager) : base(manager, eventManager)
        {
        }

        /// <summary>
        /// Контекст тестера.
        /// </summary>
        [Import]
        private ITestingContext TestingContext
        {
            // Subscribes to both the changing and changed events, so the class sees the selection
            // both before and after it is replaced.
            set
            {
                _testingContext = value;
                _testingContext.PropertyChanged += TestingContextOnPropertyChanged;
                _testingContext.PropertyChanging += TestingContextOnPropertyChanging;
            }
        }



        /// <summary>
        /// PropertyChanging fires while the old environment is still selected, which is the last
        /// point where its handler can be removed.
        /// </summary>
        private void TestingContextOnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm")
            {
                if (_testingContext.SelectedEnvironmentVm != null)
                {
                    // отписка от события обновления окружения тестера
                    _testingContext.SelectedEnvironmentVm.PropertyChanged -= ActualEnvironmentVmOnPropertyChanged;
                }
            }
        }

        private void TestingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm")
            {
                Reinit();

                if (_testingContext.SelectedEnvironmentVm != null)
                {
                    // Only an environment that is not ready gets a subscription; one that already
                    // has a ProgramEnvironment was handled by Reinit above.
                    if (_testingContext.SelectedEnvironmentVm.ProgramEnvironment == null)
                    {
                        // подписка на событие обновления окружения тестера
                        _testingContext.SelectedEnvironmentVm.PropertyChanged += ActualEnvironmentVmOnPropertyChanged;
                    }
                }
            }
        }

        private void ActualEnvironmentVmOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "ProgramEnvironment")
            {
                Reinit();
            }
        }

        /// <summary>
        /// Does nothing unless both the selection and its ProgramEnvironment are non-null. The base
        /// Model is cast to FileConverterFunctionType to reach UseDataProvider.
        /// </summary>
        private void Reinit()
        {
            if (_testingContext.SelectedEnvironmentVm != null)
                if (_testingContext.SelectedEnvironmentVm.ProgramEnvironment != null)
                    ((FileConverterFunctionType)Model).UseDataProvider(_testingContext.SelectedEnvironmentVm.ProgramEnvironment.ProgramDataProvider);
        }

        /// <summary>
        /// Detaches the context handlers so they cannot fire on a disposed manager.
        /// </summary>
        protected override void OnDispose()
        {
            _testingContext.PropertyChanging -= TestingContextOnPropertyChanging;
            _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;
            
            base.OnDispose();
        }
    }
}
