/*
 * Keeps the saved state of the programming view: the ids of open files and a flag for the
 * no-find-results confirmation dialog. MEF sets the imported host, log, example source repository
 * and event manager. The first read of Control builds the view model and view and caches them.
 * Control reads the imported members at that moment, so the view receives the values they hold
 * then. The view model gets the id list together with two callbacks that add and remove ids, so
 * the list kept here follows what the view opens and closes. When no saved list existed, a
 * one-time Loaded handler may open the first library source.
 */
namespace GarsaVik.Client.Components.Models.Programming
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows;
    using Contracts;
    using GarsaVik.Client.ViewModel.Programming;
    using GarsaVik.Model.Client.Development.Compilation.Source;
    using ViewModel;
    using View;
    using View.Programming;
    using IProgrammingViewOwner = global::Client.View.IProgrammingViewOwner;
    using IMefHost = global::Client.Contracts.IMefHost;
    using MefHostExtensions = global::Client.Contracts.MefHostExtensions;
    using ISystemLog = global::Model.Client.ISystemLog;
    using IExampleSourceRepository = global::Model.Client.IExampleSourceRepository;
    using ProgramSourceFile = global::Model.Client.ProgramSourceFile;
    using IEventManager = global::Model.IEventManager;

    /// <summary>
    /// Модель IDE, наследует ViewStateBase, взаимодействует с MEF.
    /// </summary>
    [DataContract]
    public class ModelProgramming : ViewStateBase<ProgrammingViewModel>, IProgrammingViewOwner
    {
        /// <summary>
        /// Cached view element; it stays null until Control is first read, and every later read
        /// returns this same element.
        /// </summary>
        private System.Windows.FrameworkElement _control;

        #region Fields

        /// <summary>
        /// With EmitDefaultValue false, a false value is not written. DataContractSerializer builds
        /// objects without running field initializers, so a missing member reads back as false,
        /// which matches what was saved. The true initializer applies only to instances created
        /// with new.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        private bool _isShowNoFindResultsConfirmationDialog = true;

        /// <summary>
        /// Set only when the OpenedFiles getter has had to create a new list, as for a fresh
        /// instance or a saved null list. A restored non-null list leaves it false.
        /// </summary>
        private bool _openedFilesCreated;

        /// <summary>
        /// Ids of the files open in the view. They are persisted through the private OpenedFiles
        /// property and handed to the view model at creation.
        /// </summary>
        private List<Guid> _openedFiles;

        private IMefHost _mefHost;

        private ISystemLog _systemLog;

        private IExampleSourceRepository _sourceRepository;

        private IEventManager _domainEventManager;

        #endregion
        #region Constructors

        public ModelProgramming()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        #endregion
        #region Import

        [DataMember]
        private List<Guid> OpenedFiles
        {
            get
            {
                // Because the list is created lazily, callers never see null, and the flag records
                // that no saved list was present.
                if (_openedFiles == null)
                {
                    _openedFilesCreated = true;
                    _openedFiles = new List<Guid>();
                }

                return _openedFiles;
            }

            set
            {
                _openedFiles = value;
            }
        }

        [Import]
        private IMefHost MefHost
        {
            get
            {
                return _mefHost;
            }

            set
            {
                _mefHost = value;
            }
        }

        [Import]
        private ISystemLog SystemLog
        {
            get
            {
                return _systemLog;
            }

            set
            {
                _systemLog = value;
            }
        }

        [Import]
        private IExampleSourceRepository ExampleSourceRepository
        {
            get
            {
                return _sourceRepository;
            }

            set
            {
                _sourceRepository = value;
            }
        }

        [Import]
        protected IEventManager DomainEventManager
        {
            get
            {
                return _domainEventManager;
            }

            set
            {
                // Object.Equals counts two nulls as equal and otherwise calls the instance Equals,
                // so an equal value leaves the field untouched.
                if (Equals(_domainEventManager, value))
                {
                    return;
                }

                _domainEventManager = value;
            }
        }
        #endregion
        #region Properties

        #region Public

        public override string Caption
        {
            get { return global::Client.Components.AssistantManager.FreeDatabase(5570); }
        }

        public override string Name
        {
            get
            {
                return this.Caption;
            }
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }
                // The view model comes from the MEF host, with CreateViewModel passed as a
                // delegate. The view receives that view model along with the log, this owner and
                // the event manager.
                base.ViewModel = MefHostExtensions.FreeComponent<ProgrammingViewModel>(MefHost, CreateViewModel);
                _control = new GarsaVik.Client.View.Programming.ProgrammingView(base.ViewModel, SystemLog, this, DomainEventManager);

                // The first-load handler is attached only when the id list had to be created
                // fresh. A restored list of open files therefore never triggers the library source
                // opening below.
                if (_openedFilesCreated)
                {
                    _control.Loaded += this.OnControlLoaded;
                }

                return _control;
            }
        }

        /// <summary>
        /// Update views server project, after view program control loaded.
        /// </summary>
        private void OnControlLoaded(object sender, RoutedEventArgs e)
        {
            // FirstOrDefault yields null when the repository returns no library-type source, and
            // that null still goes to the check below.
            ProgramSourceFile project = System.Linq.Enumerable.FirstOrDefault<ProgramSourceFile>(ExampleSourceRepository.GetByType(ProgramType.Library));

            if (global::Client.Components.ResourceLoader.FreeComponent(project, global::Client.Components.ImageToken.versionList))
            {
                // Opens the chosen project in the view that is resolved from the cached element.
                global::Client.Components.PaneAttribute.FreeComponent(this._control).OpenSourceFile(project, false);
            }

            // Detaching here makes the handler run on the first Loaded only, since WPF raises
            // Loaded again each time the element is re-added to a visual tree.
            this._control.Loaded -= this.OnControlLoaded;
        }

        public bool IsShowNoFindResultsConfirmationDialog
        {
            get
            {
                return _isShowNoFindResultsConfirmationDialog;
            }

            set
            {
                _isShowNoFindResultsConfirmationDialog = value;
            }
        }

        #endregion
        #endregion
        #region Private/Protected methods

        /// <summary>
        /// Runs after DataContractSerializer has filled the members. Reading OpenedFiles here
        /// already creates an empty list, and sets _openedFilesCreated, when no list was restored.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (OpenedFiles == null)
            {
                OpenedFiles = new List<Guid>();
            }
        }

        private ProgrammingViewModel CreateViewModel()
        {

            // The callbacks below keep the persisted id list in step with the view's open and
            // close actions.
            return new ProgrammingViewModel(OpenedFiles, OnFileOpened, OnFileClosed, SystemLog);
        }

        private void OnFileOpened(Guid fileId)
        {
            // An id already present is not added again, so reopening an open file adds no second
            // entry.
            if (!OpenedFiles.Contains(fileId))
            {
                OpenedFiles.Add(fileId);
            }
        }

        private void OnFileClosed(Guid fileId)
        {
            // List.Remove drops only the first match and returns false, with no change, when the
            // id is absent.
            bool removed = OpenedFiles.Remove(fileId);
        }
        #endregion
    }
}
