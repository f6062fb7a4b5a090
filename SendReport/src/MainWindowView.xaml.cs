/*
 * Sets up the report window: the constructor hooks a native window procedure once the window
 * handle exists, then centers the window, allows minimizing only, and shows it. The hook reacts to
 * particular system commands by switching the window style around minimizing and restoring.
 * Pressing the left mouse button anywhere drags the window. When the progress bar reaches 100,
 * command states are asked to refresh.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using NLog;

namespace SendReport {
	/// <summary>
	/// Логика взаимодействия для MainWindowView.xaml
	/// </summary>
	public partial class MainWindowView {
		private nint _hWnd;

		public MainWindowView() {
			// Получаем хЭндл окна 
			SourceInitialized += (sender, args) => {
				_hWnd = new WindowInteropHelper(this).Handle;
				var src = HwndSource.FromHwnd(_hWnd);
				if (src != null) src.AddHook(WindowProc);
			};
			
			InitializeComponent();

			// Устанавливаем позиция окна (в центре экрана)
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			// Устанавливаем режим развертывания окна (не развертывается)
			ResizeMode = ResizeMode.CanMinimize;

			Show();
			}


		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
			base.OnMouseLeftButtonDown(e);
			// Lets the user move the window by pressing the left button anywhere on it.
			DragMove();
			}

		private nint WindowProc(nint hwnd, int msg, IntPtr wParam, nint lParam, ref bool handled) {
			switch (msg) {
				case 0x001A:
					WmGetMinMaxInfo(hwnd, lParam);
					handled = true;
					break;
				case 0x112:
					int command = wParam.ToInt32();
					// For command 0xF020 a bordered style is set before minimizing, and for 0xF120
					// the borderless style returns once the state is Normal.
					if (command == 0xF020) {
						WindowStyle = WindowStyle.SingleBorderWindow;
						WindowState = WindowState.Minimized;
						handled = true;
						}
					if (command == 0xF120) {
						WindowState = WindowState.Normal;
						WindowStyle = WindowStyle.None;
						handled = true;
						}
					break;
				}

			return IntPtr.Zero;
			}

		private void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam) {
			// Returning early on a zero handle or pointer keeps PtrToStructure from reading
			// address zero.
			if (hwnd == IntPtr.Zero || lParam == IntPtr.Zero) return;
			var mmi = (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MINMAXINFO));

			// Размер монитора
			var hMonitor = NativeMethods.MonitorFromWindow(hwnd, 2);
			if (hMonitor != IntPtr.Zero) {
				var monitorInfo = new NativeMethods.MONITORINFO();
				NativeMethods.GetMonitorInfo(hMonitor, monitorInfo);
				NativeMethods.RECT rcWorkArea = monitorInfo.rcWork;
				NativeMethods.RECT rcMonitorArea = monitorInfo.rcMonitor;
				// отступ монитора слева
				Math.Abs(rcWorkArea.left - rcMonitorArea.left);
				// отступ монитора сверху
				Math.Abs(rcWorkArea.top - rcMonitorArea.top);
				// ширина рабочей плоскости
				Math.Abs(rcWorkArea.right - rcWorkArea.left);
				// высота рабочей плоскости
				Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
				}
			}

		private const int OneHundredPercents = 100;

		private void Prgbar_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
			// Вызываем переопределение, после окончания прогресса
			if (Math.Abs(Prgbar.Value - OneHundredPercents) < Double.Epsilon) CommandManager.InvalidateRequerySuggested();
			}
		}
	}
