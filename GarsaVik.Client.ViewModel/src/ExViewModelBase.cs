/*
 * Adds INotifyDataErrorInfo to ViewModelBase by handing error storage and lookup to one
 * NotifyDataErrorInfoHelper per view model, while the ErrorsChanged event stays on the view model
 * itself. Subclasses record errors through ErrorsHelper and then call OnErrorsChanged, so bindings
 * re-read GetErrors and HasErrors.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// Extends the <see cref="ViewModelBase"/> with the <see cref="INotifyDataErrorInfo"/> logic.
    /// </summary>
    public abstract class ExViewModelBase : ViewModelBase, INotifyDataErrorInfo
    {
        #region Constructors
        protected ExViewModelBase()
        {
        }

        protected ExViewModelBase(global::Model.IEventManager eventManager)
            : base(eventManager)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Shared by GetErrors and HasErrors, so whatever subclasses store here is what bindings
        /// see.
        /// </summary>
        protected readonly NotifyDataErrorInfoHelper ErrorsHelper = new NotifyDataErrorInfoHelper();
        #endregion

        #region INotifyDataErrorInfo interface implementations

        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ErrorsHelper.GetErrors(propertyName);
        }

        public virtual bool HasErrors
        {
            get { return ErrorsHelper.HasErrors; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        /// <summary>
        /// With CallerMemberName, a call from a property setter with no argument reports that
        /// property's name.
        /// </summary>
        public void OnErrorsChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
                // Raised inside the subscriber check, so the HasErrors notice goes out only when
                // ErrorsChanged has listeners.
                OnPropertyChanged("HasErrors");
            }
        }
        #endregion
    }
}
