/*
 * Base for history panels. It builds a HistoryOrdersView once, around a view model the subclass
 * creates, and keeps the positions table column settings. The settings object is built lazily from
 * four legacy boolean fields. A change handler writes each change of those four column flags back
 * into the fields, so the settings object and the fields are serialized with the same values.
 * Disposal detaches that handler.
 */
using System.Runtime.Serialization;
using Client.Components;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Trade.Common;
using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.Components.Views;

namespace GarsaVik.Client.Components.Models
{
    [DataContract]
    internal abstract class BaseHistoryModel<T> : ViewStateBase<BaseHistoryOrdersVm>
        where T :BaseHistoryOrdersVm
    {
        [Import]
        IMefHost MefHost { get; set; }

        private System.Windows.FrameworkElement _control;
        /// <summary>
        /// Serialized settings object; when it is absent, PositionsTableSettings rebuilds it from
        /// the legacy fields below.
        /// </summary>
        [DataMember]
        private PositionsTableViewSettingsVm _settings;
        protected IPositionsTableViewSettingsVm PositionsTableSettings
        {
            get
            {
                if (_settings == null)
                {
                    // Deserialization skips field initializers, so legacy values missing from
                    // saved data arrive as false or null. The ?? true keeps the commission column
                    // visible when its value is null.
                    _settings = new  PositionsTableViewSettingsVm
                    {
                        IsVisibleColumnComment = _isVisibleColumnComment,
                        IsCommissionColumnVisible = _isCommissionColumnVisible ?? true,
                        IsOverNightColumnVisible = _isOverNightColumnVisible,
                        IsPipsColumnVisible = _isPipsColumnVisible
                    };
                    // The handler is attached only here, when the object is first created, so a
                    // _settings restored by deserialization is returned without it.
                    _settings.PropertyChanged += OnSettingsPropertyChanged;
                }
                return _settings;
            }
        }
        [DataMember]
        [Obsolete("Remove it after 1.3.0")]
        private bool _isVisibleColumnComment = false;
        [DataMember]
        [Obsolete("Remove it after 1.3.0")]
        private bool _isPipsColumnVisible = true;
        [DataMember]
        [Obsolete("Remove it after 1.3.0")]
        private bool? _isCommissionColumnVisible = true;
        [DataMember]
        [Obsolete("Remove it after 1.3.0")]
        private bool _isOverNightColumnVisible = true;

        protected BaseHistoryModel()
            : base(AddinSettings.versionList)
        {
        }

        #region ViewStateBase

        public override string Caption
        { get { return Resources.HistoryOrdersFactory_HistoryOrdersView; } }

        public override string Name
        { get { return Caption; } }

        public override System.Windows.FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;
                // The subclass supplies its view model through CreateHistoryViewModel. Init runs before
                // the view is built around it.
                ViewModel = MefHost.FreeComponent<BaseHistoryOrdersVm>(CreateHistoryViewModel);
                ViewModel.Init();
                // Reading PositionsTableSettings here creates the settings and attaches the
                // handler if that has not happened yet.
                return _control = new HistoryOrdersView(new HistoryOrdersViewContext {Data = ViewModel, Settings = PositionsTableSettings});
            }
        }

        #endregion

        private void OnSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Example: hiding the commission column raises IsCommissionColumnVisible, and its new
            // value false is copied into _isCommissionColumnVisible. Other property names are
            // ignored.
            switch (e.PropertyName)
            {
                case "IsVisibleColumnComment":
                    _isVisibleColumnComment = PositionsTableSettings.IsVisibleColumnComment;
                    break;
                case "IsCommissionColumnVisible":
                    _isCommissionColumnVisible = PositionsTableSettings.IsCommissionColumnVisible;
                    break;
                case "IsOverNightColumnVisible":
                    _isOverNightColumnVisible = PositionsTableSettings.IsOverNightColumnVisible;
                    break;
                case "IsPipsColumnVisible":
                    _isPipsColumnVisible = PositionsTableSettings.IsPipsColumnVisible;
                    break;
            }
        }

        /// <summary>
        /// Passed as a factory delegate to MefHost.FreeComponent when Control is first read.
        /// </summary>
        protected abstract BaseHistoryOrdersVm CreateHistoryViewModel();

        /// <summary>
        /// Reading PositionsTableSettings here creates the settings if they were never created. The
        /// handler is detached before the base teardown runs.
        /// </summary>
        protected override void OnDisposing()
        {
            PositionsTableSettings.PropertyChanged -= OnSettingsPropertyChanged;
            base.OnDisposing();
        }
    }
}
