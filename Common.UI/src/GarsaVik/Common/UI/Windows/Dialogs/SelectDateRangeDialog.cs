/*
 * Dialog for choosing a date range, built on BaseDialog with a SelectDateRangeViewModel and
 * SelectDateRangeView. Every property passes straight through to the view model, so the dialog
 * keeps no copy and checks no relation between From, To, EnabledFrom and EnabledTo here.
 * DialogFactory.CreateSelectDateRange creates it, and the last region exposes the same four values
 * under the names its callers use.
 */
using System;
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;
using System.Windows;
using GarsaVik.Client.LayoutControls;
using GarsaVik.ClientAddIns.SmartVersion.Helper;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалоговое окно для выбора начала и конца диапазона времени.
    /// </summary>
    internal sealed class SelectDateRangeDialog : BaseDialog<SelectDateRangeViewModel, SelectDateRangeView>, IDialogSelectDateRange
    {
        /// <summary>
        /// Initializes a new instance of the SelectDateRangeDialog class.
        /// Конструктор диалогового окна SelectDateRangeDialog.
        /// </summary>
        public SelectDateRangeDialog()
        {
            Title = ResourcesLocalization.Resources.Dialogs_SelectDateRange_Title;
            // After the title is set, the dialog passes itself and a fixed value to
            // WindowSerializerClientScope.ClearSymbol, the same call SaveAsDialog makes with its
            // own value.
            WindowSerializerClientScope.ClearSymbol(this, 450d);
        }
        #region Members of IDialogSelectDateRange (реализация интерфейса)

        /// <summary>
        /// Получает / задает дату начала отсчета.
        /// </summary>
        public DateTime? EnabledFrom
        {
            // Nullable: null is passed to the view model as is, with no default substituted here.
            get
            {
                return ViewModel.EnabledFrom;
            }
            set
            {
                ViewModel.EnabledFrom = value;
            }
        }

        /// <summary>
        /// Получает / задает конец периода расчета.
        /// </summary>
        public DateTime? EnabledTo
        {
            get
            {
                return ViewModel.EnabledTo;
            }
            set
            {
                ViewModel.EnabledTo = value;
            }
        }

        /// <summary>
        /// Получает / задает значение начала периода.
        /// </summary>
        public DateTime From
        {
            // Non-nullable, unlike EnabledFrom and EnabledTo; reading it before it is set returns
            // whatever the view model holds.
            get
            {
                return ViewModel.From;
            }
            set
            {
                ViewModel.From = value;
            }
        }

        /// <summary>
		/// Получает / задает конец периода расчета.
        /// </summary>
        public DateTime To
        {
            get
            {
                return ViewModel.To;
            }
            set
            {
                ViewModel.To = value;
            }
        }

        #endregion

        /// <summary>
        /// Owner, Content and Closed only forward to the dialog's extension helpers.
        /// </summary>
        Window IPopupWindow.Owner
        {
            get { return this.GetOwner(); }
            set { this.SetOwner(value); }
        }
        object IPopupWindow.Content
        {
            get { return this.GetContent(); }
            set { this.SetContent(value); }
        }
        #region Реализация событий и методов интерфейса IPopupWindow
        event System.EventHandler IPopupWindow.Closed
        {
            add { this.AttachClosedHandler(value); }
            remove { this.DetachClosedHandler(value); }
        }
        #endregion

        #region DriveConverterClientScope: the names its callers use
        /// <summary>
        /// Each of these forwards to one public property, so a value set through either name is the
        /// same view model value.
        /// </summary>
        DateTime? DriveConverterClientScope.EnableStore { get { return EnabledFrom; } set { EnabledFrom = value; } }
        DateTime? DriveConverterClientScope.DetachLine { get { return EnabledTo; } set { EnabledTo = value; } }
        DateTime DriveConverterClientScope.BuildPartition { get { return From; } set { From = value; } }
        DateTime DriveConverterClientScope.InsertMenuItem { get { return To; } set { To = value; } }
        #endregion
    }
}
