using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Model;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// Base of the view models: property change notifications, the domain event manager that the
    /// view model subscribes to, and disposal.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, INotifyPropertyChanging, IDisposable
    {
        protected ViewModelBase()
        {
        }

        /// <summary>
        /// With an event manager the view model subscribes to its events at once; they are
        /// unsubscribed on dispose.
        /// </summary>
        protected ViewModelBase(IEventManager domainEventManager)
        {
            DomainEventManager = domainEventManager;
            if (DomainEventManager != null)
                SubscribeToEvents();
        }

        [Browsable(false)]
        protected IEventManager DomainEventManager { get; set; }

        /// <summary>
        /// A view model that MEF composes (built with no event manager) gets the exported one here,
        /// and subscribes to its events then.
        /// </summary>
        [System.ComponentModel.Composition.Import(AllowDefault = true)]
        private IEventManager ImportedDomainEventManager
        {
            get { return DomainEventManager; }
            set
            {
                if (value == null || DomainEventManager != null)
                    return;
                DomainEventManager = value;
                SubscribeToEvents();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the change on the UI thread when asked, after the work that led to it is done.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, bool onUiThread)
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (onUiThread && dispatcher != null && !dispatcher.CheckAccess())
                dispatcher.BeginInvoke((Action)(() => OnPropertyChanged(propertyName)));
            else
                OnPropertyChanged(propertyName);
        }

        protected void OnUnsafePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName, true);
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void SubscribeToEvents()
        {
        }

        protected virtual void UnsubscribeFromEvents()
        {
        }

        public void Dispose()
        {
            OnDispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the value when it can be disposed.
        /// </summary>
        protected static void TryDispose(object value)
        {
            (value as IDisposable)?.Dispose();
        }

        protected virtual void OnDispose()
        {
            if (DomainEventManager != null)
                UnsubscribeFromEvents();
        }
    }
}
