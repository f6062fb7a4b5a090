/*
 * Keeps the base log view pointed at the system log and UI event manager of the environment
 * selected in the imported testing context. When no environment is selected, it falls back to the
 * testing context's own log and event manager. Setting TestingContext hooks its PropertyChanging
 * and PropertyChanged events and calls Reinit. Each change of SelectedEnvironmentVm then rebuilds
 * or disposes the logs. If the new environment has no ProgramEnvironment yet, its PropertyChanged
 * is watched so Reinit runs again once one is assigned.
 */
using Model;
using Model.Client;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Log;
using DXPropertyChangingEventArgs = System.ComponentModel.PropertyChangingEventArgs;
using DXPropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace GarsaVik.Client.ViewModel.Optimization
{
    /// <summary>
    ///     Содержит свойства и методы для работы с объектом, связывающим визуальные элементы отображения системных журналов мультисрезового оптимизатора
    /// </summary>
    public class OptimizationLogsViewModel : BaseLogsViewModel
    {
        /// <summary>
        /// Assigned only through the TestingContext setter, which also hooks its events; the
        /// handlers below read it directly and assume it has been set.
        /// </summary>
        private ITestingContext _testingContext;
        
        /// <summary>
        ///     Создает новый объект, связывающий визуальные элементы отображения системных журналов мультисрезового оптимизатора
        /// </summary>
        public OptimizationLogsViewModel()
        {
        }

        /// <summary>
        /// Filled by MEF composition. Both change events are hooked before Reinit so that later
        /// environment switches are seen.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        public ITestingContext TestingContext
        {
            get { return _testingContext; }
            set
            {
                _testingContext = value;
                _testingContext.PropertyChanged += TestingContextOnPropertyChanged;
                _testingContext.PropertyChanging += TestingContextOnPropertyChanging;
                Reinit();
            }
        }

        /// <summary>
        /// Three outcomes: with no selected environment, the testing context's
        /// TestingUiEventManager; with a selected environment that has a ProgramEnvironment, that
        /// environment's UIEventManager; otherwise (no context, or ProgramEnvironment still null)
        /// null.
        /// </summary>
        protected override IEventManager DomainEventManagerLocal
        {
            get
            {
                if (_testingContext != null && _testingContext.SelectedEnvironmentVm == null)
                {
                    return _testingContext.TestingUiEventManager;
                }
                if (_testingContext != null 
                    && _testingContext.SelectedEnvironmentVm != null
                    && _testingContext.SelectedEnvironmentVm.ProgramEnvironment != null)
                {
                    return _testingContext.SelectedEnvironmentVm.ProgramEnvironment.UIEventManager;
                }
                return null;
            }
        }

        /// <summary>
        /// Follows the same selection rule as DomainEventManagerLocal, giving TestingSystemLog, the
        /// environment's SystemLog, or null.
        /// </summary>
        protected override ISystemLog SystemLogLocal
        {
            get
            {
                if (_testingContext != null && _testingContext.SelectedEnvironmentVm == null)
                {
                    return _testingContext.TestingSystemLog;
                }
                if (_testingContext != null
                    && _testingContext.SelectedEnvironmentVm != null
                    && _testingContext.SelectedEnvironmentVm.ProgramEnvironment != null)
                {
                    return _testingContext.SelectedEnvironmentVm.ProgramEnvironment.SystemLog;
                }
                
                return null;
            }
        }

        /// <summary>
        /// Runs before SelectedEnvironmentVm is replaced, while the getter still returns the
        /// outgoing environment, so the ProgramEnvironment watcher can be detached from it; after
        /// the change that instance is no longer reachable here.
        /// </summary>
        private void TestingContextOnPropertyChanging(object sender, DXPropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm"
                && _testingContext.SelectedEnvironmentVm != null)
            {
                _testingContext.SelectedEnvironmentVm.PropertyChanged -= SelectedEnvironmentVmOnPropertyChanged;
            }
        }

        /// <summary>
        /// A new non-null environment triggers Reinit; null only disposes the logs. While the new
        /// environment's ProgramEnvironment is null, the getters above return null, so a watcher is
        /// attached to rebuild once it arrives.
        /// </summary>
        protected virtual void TestingContextOnPropertyChanged(object sender, DXPropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm")
            {
                if (_testingContext.SelectedEnvironmentVm != null)
                {
                    Reinit();
                }
                else
                {
                    DisposeLogs();
                }
                if (_testingContext.SelectedEnvironmentVm != null
                    && _testingContext.SelectedEnvironmentVm.ProgramEnvironment == null)
                {
                    _testingContext.SelectedEnvironmentVm.PropertyChanged += SelectedEnvironmentVmOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Fires when ProgramEnvironment is assigned on the selected environment, from which point
        /// the getters return its UIEventManager and SystemLog.
        /// </summary>
        private void SelectedEnvironmentVmOnPropertyChanged(object sender, DXPropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ProgramEnvironment"
                && _testingContext.SelectedEnvironmentVm != null)
            {
                Reinit();
            }
        }

        /// <summary>
        /// Order matters: unsubscribing and disposing act on the old sources before
        /// SubscribeToEvents and ReinitSystemLog read the new ones through the overridden getters.
        /// With no selected environment it stops after disposal.
        /// </summary>
        private void Reinit()
        {
            UnsubscribeFromEvents();
            DisposeLogs();
            if (TestingContext.SelectedEnvironmentVm != null)
            {
                SubscribeToEvents();
                ReinitSystemLog();
            }
        }

        /// <summary>
        /// Removes the two testing-context handlers added in the TestingContext setter before base
        /// cleanup runs.
        /// </summary>
        protected override void OnDispose()
        {
            UnsubscribeFromEvents();
            _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;
            _testingContext.PropertyChanging -= TestingContextOnPropertyChanging;
            base.OnDispose();
        }
    }
}
