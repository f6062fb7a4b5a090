using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.LayoutControls.Windows;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.Components.Views.Popups
{
    /// <summary>
    /// Interaction logic for ChartSaveView.xaml
    /// </summary>
    public partial class ChartSaveView : BaseWindowView
    {
		/// <summary>
		/// VM сохранилки.
		/// </summary>
	    readonly ChartSaveVm _vm;
		
		/// <summary>
		/// Отображает ошибку из VM.
		/// </summary>
		readonly ToolTip _toolTip;
		
		/// <summary>
		/// По истечении 10 секунд будет вызывать функцию, которая скроет ошибки в валидации спинера
		/// для задания длины и ширины окна.
		/// </summary>
		readonly DispatcherTimer _timer;

		/// <summary>
		/// The view's own caption, set in the constructor; the window around the view takes its
		/// title from the wrapper that 010 builds.
		/// </summary>
		public string Title { get; set; }

        /// <summary>
        /// Создаёт Toottip и таймер на 10 секунд,
        /// по истечении которых вызывается мтеод ActiveChartWidth_OnLostFocus, чтоба скрыть Toottip.
        /// </summary>
        public ChartSaveView(ChartSaveVm viewModel)
            : base(viewModel)
        {
            _toolTip = new ToolTip() { Placement = PlacementMode.Right };
            _timer = new DispatcherTimer();
            Title = "ChartSaveViewTitle";
            
            InitializeComponent();
            _vm = viewModel;
            // The arguments are days, hours, minutes and seconds, giving a 10 second interval.
            _timer.Interval = new TimeSpan(0, 0, 0, 10);
            _timer.Tick += TimerTick;

        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Stopped on the first tick, so the tooltip is hidden once.
            _timer.Stop();
            ActiveChartWidth_OnLostFocus();
        }

		/// <summary>
		/// Отображает Tooltip при введении неправильного значения в спинер ширины или высоты.
		/// </summary>
		private void SpinEditMouseEnter(object sender, MouseEventArgs e)
        {
            var edit = sender as SpinEdit;
            if (edit == null)
				return;

			// Отображает ошибку в тултипе.
            var key = Convert.ToInt32(edit.Tag);
            // Tag holds the editor index 0 to 3 set in the XAML, and the VM picks the error text
            // by it.
            _vm.ActualizeErrorTooltip(edit.Text, key);
        }

		/// <summary>
		/// Обрабатывает изменение ширины панели для экспорта картинки диаграммы.
		/// </summary>
		private void ActiveChartWidth_OnEditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            var edit = sender as SpinEdit;
            if (edit == null)
				return;

	        // Shared by all four size editors. A null new value converts to 0.
	        int i = Convert.ToInt32(e.NewValue);
			
			// Определяет минимально допустимую границу.
            if (_vm.CheckMinSizeLimit(edit.Text, i))
            {
                // The editor's own ToolTip carries the bound error text. It is copied into the
                // separate popup, which can be opened from code and placed to the right.
                var spin = edit.ToolTip as ContentControl;
                if (spin == null)
					return;

                _toolTip.PlacementTarget = edit;
                _toolTip.Content = spin.Content;
                _toolTip.IsOpen = true;
                // TimerTick closes the popup after 10 seconds.
                _timer.Start();

                // Below the minimum the change is kept and only warned about, so a larger value
                // can still be typed digit by digit.
                return;
            }

			// Определяет максимально допустимую границу.
            if (_vm.CheckMaxSizeLimit(edit.Text, i))
            {
                var spin = edit.ToolTip as ContentControl;
                if (spin == null)
					return;

                _toolTip.PlacementTarget = edit;
                _toolTip.Content = spin.Content;
                _toolTip.IsOpen = true;
                _timer.Start();
                // Above the maximum the change is cancelled, and the editor keeps its previous
                // value.
                e.Handled = true;
                e.IsCancel = true;
                return;
            }

            // A value within limits hides any open warning.
            ActiveChartWidth_OnLostFocus();
        }

        /// <summary>
        /// Отписывается от события открытия Toottip, ставит ширину и высоту по умолчанию
        /// и обрабатывает перерисовку фона диаграммы
        /// </summary>
        private void ActiveChartWidth_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // On leaving an invalid editor its value is reset to the VM default, so no
            // out-of-range size stays.
            if (_vm.HasErrors)
            {
                var edit = sender as SpinEdit;
                if (edit == null)
					return;

                _vm.SetDafaultValue(edit.Text);
            }
            ActiveChartWidth_OnLostFocus();
        }

        private void ActiveChartWidth_OnLostFocus()
        {
            _toolTip.IsOpen = false;
        }
    }
}
