/*
 * Shows a borderless, topmost, click-through window painted with a live VisualBrush of an element,
 * and moves it with the mouse, for use as a drag preview. The constructor sizes the window and
 * shows it at the cursor. Showing raises OnSourceInitialized, which takes the window handle, adds
 * the click-through and no-activate styles, and installs a global low-level mouse hook. After
 * that, each WM_MOUSEMOVE seen by HookCallback moves the window. Closing runs Dispose, which
 * removes the hook, and sets IsClosed so Close does nothing on later calls.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Libraries;

namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
	/// <summary>
	/// DragablePreview
	/// </summary>
	public sealed class DragablePreviewAborner : Window, IDisposable
	{
        

		/// <summary>
		/// Holding the delegate in a field keeps it from being garbage-collected while unmanaged
		/// code still calls it through the hook.
		/// </summary>
		NativeMethods.LowLevelMouseProc _currentMouseProc;
		NativeMethods.LowLevelMouseProc CurrentMouseProc
		{
			get
			{
				return _currentMouseProc ?? (_currentMouseProc = HookCallback);
			}
		}

		/// <summary>
		/// Stores the negated offsets, and Move subtracts them. With leftOffset 10 and the cursor
		/// at x 500, the window's left edge goes to 510.
		/// </summary>
		NativeMethods.POINT _relativePosition;
		/// <summary>
		/// Static, so all instances share one hook id; Dispose and CallNextHookEx use whichever
		/// hook was installed last.
		/// </summary>
		static IntPtr _mouseHookId;

		IntPtr _hwnd;
		/// <summary>
		/// Truncated to int for SetWindowPos, which ignores them here because SWP_NOSIZE is set.
		/// </summary>
		int _width;
		int _height;
		
		static DragablePreviewAborner()
		{
			// Setting defaults in metadata applies them before any instance is shown; WPF accepts
			// AllowsTransparency only together with WindowStyle.None.
			AllowsTransparencyProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(true));
			ShowActivatedProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(false));
			ShowInTaskbarProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(false));
			TopmostProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(true));
			WindowStyleProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(WindowStyle.None));
		}	
		
		public DragablePreviewAborner(FrameworkElement abornerElement, int leftOffset, int topOffset)
		{
			_relativePosition = new NativeMethods.POINT(-leftOffset, -topOffset);

			var visualBrush = new VisualBrush(abornerElement);
			Background = visualBrush;

			SetSize(abornerElement.Width, abornerElement.Height);

			Init();
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

			_hwnd = new WindowInteropHelper(this).Handle;

			// WS_EX_TRANSPARENT on the layered window that AllowsTransparency produces lets mouse
			// input pass through to what lies beneath. WS_EX_NOACTIVATE keeps clicks from
			// activating the window.
			int exStyle = NativeMethods.GetWindowLong(_hwnd, (int)NativeMethods.GetWindowLongFields.GWL_EXSTYLE);
			exStyle |= (int)NativeMethods.ExtendedWindowStyles.WS_EX_TRANSPARENT;
			exStyle |= (int)NativeMethods.ExtendedWindowStyles.WS_EX_NOACTIVATE;
			NativeMethods.SetWindowLong(_hwnd, (int)NativeMethods.GetWindowLongFields.GWL_EXSTYLE, exStyle);
			
			using (Process curProcess = Process.GetCurrentProcess())
			using (ProcessModule curModule = curProcess.MainModule)
			{
				// Thread id 0 with the module handle makes the hook global. The Process and
				// ProcessModule are disposed once the handle is taken.
				_mouseHookId = NativeMethods.SetWindowsHookEx(NativeMethods.WindowsHook.WH_MOUSE_LL,
				  CurrentMouseProc, NativeMethods.GetModuleHandle(curModule.ModuleName), 0);
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
            // Removes the hook before the window goes away, so no more moves target a closed
            // handle.
            Dispose();
		    IsClosed = true;
		}

        public bool IsClosed { get; set; }

		/// <summary>
		/// Hides Window.Close rather than overriding it, so the IsClosed guard applies only when
		/// called through this type.
		/// </summary>
		public new void Close()
		{
            if(IsClosed) return;

			base.Close();
		}

		void Init()
		{
			NativeMethods.POINT lpPoint;
			NativeMethods.GetCursorPos(out lpPoint);

			// Show runs OnSourceInitialized before it returns, so _hwnd is set by the time Move
			// uses it.
			Show();
			Move(lpPoint);

		}

        void SetSize(double width, double height)
		{
			Width = width;
			Height = height;
			_width = (int)(width);
			_height = (int)(height);
		}

		void Move(NativeMethods.POINT pos)
		{
				// The flags keep focus, z-order and size unchanged and update only the position.
				NativeMethods.SetWindowPos(_hwnd, IntPtr.Zero,
				  pos.x - _relativePosition.x, pos.y - _relativePosition.y, _width, _height,
					NativeMethods.SetWindowPosFlags.SWP_NOCATIVATE
					| NativeMethods.SetWindowPosFlags.SWP_NOCOPYBITS
					| NativeMethods.SetWindowPosFlags.SWP_NOOWNERZORDER
					| NativeMethods.SetWindowPosFlags.SWP_NOREDRAW
					| NativeMethods.SetWindowPosFlags.SWP_NOSENDCHANGING
					| NativeMethods.SetWindowPosFlags.SWP_NOSIZE
					| NativeMethods.SetWindowPosFlags.SWP_NOTZORDER
					| NativeMethods.SetWindowPosFlags.SWP_SHOWWINDOW);
			
		}

		IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
		{
			// A negative nCode must be passed on untouched, without being processed.
			if (nCode >= 0)
			{
				var hookStruct =
				  (NativeMethods.MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MSLLHOOKSTRUCT));
				// For low-level mouse hooks, wParam carries the mouse message identifier.
				NativeMethods.MouseMessages message = (NativeMethods.MouseMessages)(int)wParam;

				if (message == NativeMethods.MouseMessages.WM_MOUSEMOVE)
				{
					hookStruct.NormalizeMousePosition();
					   Move(hookStruct.pt);

				    
				}
                
			}
			// Always passing the event on lets other hooks and the target window still receive it.
			return NativeMethods.CallNextHookEx(_mouseHookId, nCode, wParam, lParam);
		}

		
        /// <summary>
        /// Only removes the hook; it does not close the window.
        /// </summary>
        public void Dispose()
        {
            if (_mouseHookId != IntPtr.Zero)
            {
                NativeMethods.UnhookWindowsHookEx(_mouseHookId);
            }
        }
	}
}
