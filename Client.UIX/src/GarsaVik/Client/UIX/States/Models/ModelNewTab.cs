/*
 * Serializable view state for a new-tab page that builds a NewTabControl bound to a
 * NewTabViewModel for its dock position. The dock position is the only state taken from
 * construction or deserialization. The view model and control are created together on the first
 * Control read, which also subscribes to the model's PropertyChanged. OnDisposing removes that
 * subscription before base disposal runs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows;
using Client.Contracts;
using Client.UIX;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.UIX.States.Views;


namespace GarsaVik.Client.UIX.States.Models
{
    [DataContract]
    sealed class ModelNewTab : ViewStateBase<NewTabViewModel>
    {
        [DataMember]
        private readonly IList<IViewState> _childViews;
        private FrameworkElement _control;

        /// <summary>
        /// Passes null to the base constructor; the view model is assigned later, inside Control.
        /// </summary>
        public ModelNewTab(ViewDockPosition position)
            : base(null)
        {
            ViewDockPosition = position;
        }

        /// <summary>
        /// Serialized so that a restored tab rebuilds its view model for the same dock position.
        /// </summary>
        [DataMember]
        private ViewDockPosition ViewDockPosition { get; set; }

        public override string Caption
        {
            get
            {
                return ViewModel.Caption;
            }
        }

        public override FrameworkElement Control
        {
            get
            {
                // Later reads return the cached control, so the view model and its handler are set
                // up once per instance.
                if (_control != null)
                    return _control;

                // The view model is created together with the control, so Caption and OnDisposing
                // expect Control to have been read first.
                ViewModel = new NewTabViewModel(ViewDockPosition);
                ViewModel.PropertyChanged += OnViewModelPropertyChanged;
                _control = new NewTabControl {DataContext = ViewModel};
                return _control;
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Acts only on IsChecked changes; notifications for any other property name are
            // ignored.
            if (e.PropertyName == "IsChecked")
                ExpandSelectedItem();
        }

        private void ExpandSelectedItem()
        {
            var itemModel = ((NewTabControl)Control)._factoriesListBox.DataContext as NewTabItemModelsHelper;
        }

        protected override void OnDisposing()
        {
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            base.OnDisposing();
        }
    }
}
