namespace GarsaVik.Common.UI.Windows.Dialogs
{
    using Client.LayoutControls.Common;
    using Client.LayoutControls.Libraries;
    using Client.LayoutControls.Theme;
    using Client.LayoutControls.Tools.Theme;
    using global::Common.UI;
    using System;
    using System.Windows;

    /// <summary>
    /// Base class for dialog with specific view and viewmodel.
    /// </summary>
    /// <typeparam name="TViewModel">Type of ViewModel.</typeparam>
    /// <typeparam name="TView">Type of View.</typeparam>
    internal abstract class BaseDialog<TViewModel, TView> : BaseWindow,
        ActivityResolverClientScope, IResultable, AddinStackClientScope
        where TViewModel : class
        where TView : Client.LayoutControls.Windows.BaseWindowView
    {
        private readonly GarsaVik.Common.NormeRix.NormeRix.BaseWindowWrapper _wrapper;
        private TViewModel viewModel;
        private TView view;
        protected BaseDialog(params object[] parameters)
        {
            // The view model is built first because it is the only argument passed when the view
            // is built. A wrong runtime type makes the cast throw, and the constructor fails with
            // it.
            ViewModel = (TViewModel)TreeNodeSiteClientScope.FreeDatabase(PathContextClientScope.FreeDatabase(typeof(TViewModel).TypeHandle), parameters);
            View = (TView)TreeNodeSiteClientScope.FreeDatabase(PathContextClientScope.FreeDatabase(typeof(TView).TypeHandle), new object[] { ViewModel });
            _wrapper = new GarsaVik.Common.NormeRix.NormeRix.BaseWindowWrapper();
            // The view goes inside the wrapper, and the wrapper then becomes the window's content.
            XmlFileListClientScope.SortProcess(_wrapper, View);
            XmlFileListClientScope.ClearSymbol(this, _wrapper);
            WindowSerializerClientScope.ClearSymbol(this, GarsaVikParameters.Common.Windows.BaseDialogWidth);
            WindowDictionaryClientScope.FreeDatabase(this, WindowStartupLocation.CenterOwner);
            FileAttributeClientScope.FreeDatabase(this, SizeToContent.Height);
            ComponentSettingsClientScope.FreeDatabase(this, ControlOptionsClientScope.FreeDatabase(19975));
        }
        /// <summary>
        /// Gets or sets  view model instance.
        /// </summary>
        protected TViewModel ViewModel
        {
            get { return viewModel; }
            private set { viewModel = value; }
        }
        /// <summary>
        /// Gets or sets view for window.
        /// </summary>
        protected TView View
        {
            get { return view; }
            private set { view = value; }
        }
        #region IBaseDialog implementation
        /// <summary>
        /// Provides control action with delegates and returns boolean value - result.
        /// </summary>
        /// <returns>True value when success.</returns>
        protected virtual Boolean PrepareToShow()
        {
            // Returning false from an override stops the dialog from being shown. OpenQueue then
            // returns false and SortSolution returns without showing.
            return true;
        }

        /// <summary>
        /// Gets and sets DataContext of the window.
        /// </summary>
        public Object InsertDatabase
        {
            get { return ClientResolverClientScope.FreeDatabase(_wrapper); }
            set { AspectStackClientScope.FreeDatabase(_wrapper, value); }
        }

        /// <summary>
        /// The names the readable dialogs use: the title is InsertDatabase (the wrapper's header),
        /// Open is OpenQueue.
        /// </summary>
        public new Object Title
        {
            get { return InsertDatabase; }
            set { InsertDatabase = value; }
        }

        public Boolean? Open()
        {
            return OpenQueue();
        }

        protected void SetDesiredWidth(double width)
        {
            WindowSerializerClientScope.ClearSymbol(this, width);
        }

        protected void CloseDialogWithResult(Boolean? result)
        {
            DialogResult = result;
        }

        /// <summary>
        /// Results with closing of window.
        /// </summary>
        public Boolean? OpenQueue()
        {
            if (!PrepareOwner())
            {
                // False, not null, is what tells the caller that the dialog was never shown.
                return false;
            }

            return ConnectionLoaderClientScope.FreeDatabase(this);
        }

        /// <summary>
        /// Shows dialog without result.
        /// </summary>
        public void SortSolution()
        {
            if (!PrepareOwner())
            {
                return;
            }

            DeviceContextClientScope.FreeDatabase(this);
        }
        /// <summary>
        /// Runs the control action and sets the window owner before showing.
        /// </summary>
        private Boolean PrepareOwner()
        {
            if (!PrepareToShow())
            {
                return false;
            }

            // An owner set beforehand is kept. Only a missing owner is filled from the active
            // window.
            if (BookmarkHelperClientScope.FreeDatabase(this) == null)
            {
                DirectoryQueueClientScope.FreeDatabase(this, WindowHelper.GetActiveWindow());
            }

            // Checked again because the lookup above may not have produced an owner.
            if (BookmarkHelperClientScope.FreeDatabase(this) != null)
            {
                if (!NetworkLoaderClientScope.FreeDatabase(BookmarkHelperClientScope.FreeDatabase(this)))
                {
                    DirectoryQueueClientScope.FreeDatabase(this, PluginStreamClientScope.FreeDatabase(DriveInvokerClientScope.FreeDatabase()));
                }
            }

            // Returns true even when no owner could be set, so the dialog can still show without
            // one.
            return true;
        }
        #endregion

        #region ActivityResolverClientScope implementation
        /// <summary>
        /// Gets or sets window owner.
        /// </summary>
        Window ActivityResolverClientScope.Owner
        {
            get { return BookmarkHelperClientScope.FreeDatabase(this); }
            set { DirectoryQueueClientScope.FreeDatabase(this, value); }
        }

        /// <summary>
        /// Gets or sets ViewModel type in dialog window.
        /// </summary>
        object ActivityResolverClientScope.QuoteEditor
        {
            get { return AspectEventArgsClientScope.FreeDatabase(this); }
            set { FileLayoutClientScope.FreeDatabase(this, value); }
        }

        /// <summary>
        /// Provides closing conditions with owner window handle.
        /// </summary>
        event EventHandler ActivityResolverClientScope.CloseDrive
        {
            add
            {
                SymbolClientScope.ClearSymbol(this, value);
            }
            remove
            {
                PathTableClientScope.FreeDatabase(this, value);
            }
        }

        /// <summary>
        /// Synchronizes visual state of dialog with its control handlers.
        /// </summary>
        void ActivityResolverClientScope.AttachOutline()
        {
            // Uses the same call as the Escape key path, but unlike ForceClose it does not lift
            // IsCloseDisabled first.
            ReferenceResolverClientScope.ClearSymbol(this);
        }
        #endregion
    }
}
