/*
 * Data-contract state for the main form, holding the selected child index, window states, chart
 * settings, two flags and three optional strings. The form's control is passed to the constructor
 * and is not serialized. AddViewStates passes each view state to the inherited Add, and
 * ClearChildViews empties the base child list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Runtime.Serialization;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Localization;

namespace GarsaVik.Client.UIX.States.Models
{
    [DataContract]
    internal sealed class ModelMainForm : ViewStateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelMainForm" /> class.
        /// </summary>
        /// <param name="control">The control.</param>
        public ModelMainForm(FrameworkElement control)
            : base(null)
        {
            // DataContractSerializer does not run constructors or field initializers, so a
            // deserialized instance gets its values only from the data.
            SelectedChildIndex = 0;
            this._control = control;
        }

        [DataMember]
        internal int SelectedChildIndex { get; set; }

        [DataMember]
        internal MainWindowStates WindowStates { get; set; }

        [DataMember]
        internal byte[] TimestampBarBarChanges { get; set; }

        [DataMember]
        internal ModelSaveChartSettings ModelSaveChartSettings { get; set; }

        [DataMember]
        internal bool DontAsk;

        /// <summary>
        /// The true default holds only for newly built instances; a deserialized one with no stored
        /// value has false.
        /// </summary>
        [DataMember]
        internal bool IsFirstTimeOpenSettings = true;

        /// <summary>
        /// IsRequired = false lets data that lacks these members still load, leaving them null.
        /// </summary>
        [DataMember(IsRequired = false)]
        internal AppColor? CopyColor { get; set; }

        [DataMember(IsRequired = false)]
        internal string LastSelectedAccount { get; set; }

        [DataMember(IsRequired = false)]
        internal string EnabledTabs { get; set; }

        /// <summary>
        /// Gets the state control.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        public override FrameworkElement Control
        {
            get
            {
                return this._control;
            }
        }

        internal void AddViewStates(IEnumerable<IViewState> viewStates)
        {
            foreach (var viewState in viewStates)
            {
                this.Add(viewState);
            }
        }

        internal void ClearChildViews()
        {
            base.ChildViewList.Clear();
        }

        /// <summary>
        /// This field is not a DataMember, so a deserialized instance has a null control.
        /// </summary>
        readonly FrameworkElement _control;
    }
}
