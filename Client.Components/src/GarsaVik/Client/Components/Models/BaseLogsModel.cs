/*
 * Base state for log views, generic over the concrete log view model type. The first read of
 * Control asks MefHost for a T, restores the saved layout bytes into it, subscribes to its
 * property changes and wraps it in a LogsView, and the control is then cached. The layout field is
 * a data member, so the latest layout copied from the view model is kept with the serialized
 * state. OnDisposing removes the subscription.
 */
using System.Windows;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Log;
using GarsaVik.Client.Components.Views;

namespace GarsaVik.Client.Components.Models
{
    [DataContract]
    abstract class BaseLogsModel<T> : ViewStateBase<ILogsViewModel> where T : class, ILogsViewModel, new()
    {
        private FrameworkElement _control;
        [DataMember]
        private byte[] _layout;


        protected BaseLogsModel()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        [Import]
        private IMefHost MefHost { get; set; }

        public override string Caption
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.LogsFactory_LogsView; }
        }

        public override string Name
        {
            get { return Caption; }
        }

        /// <summary>
        /// Элемент управления состояния, представленный в интерфейсе.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }

                ViewModel = MefHost.FreeComponent<T>();
                // Загружаем доступное состояние
                ViewModel.Layout = _layout;
                ViewModel.PropertyChanged += RememberLayout;
                return _control= new LogsView(ViewModel) ;
            }
        }

        private void RememberLayout(object sender, PropertyChangedEventArgs e)
        {
            // The layout is copied back only when the changed property's name equals the string
            // returned by AssistantManager.FreeDatabase(1262). All other notifications are
            // ignored.
            if (e.PropertyName == global::Client.Components.AssistantManager.FreeDatabase(1262))
            {
                _layout = ViewModel.Layout;
            }
        }

        protected override void OnDisposing()
        {
            ViewModel.PropertyChanged -= RememberLayout;
            base.OnDisposing();
        }
    }
}
