/*
 * Shows a borderless, transparent, topmost window that paints a given element and follows the
 * mouse anywhere on the desktop. The constructor sizes the window and calls Show, which raises
 * OnSourceInitialized. That handler reads the native handle, changes the extended style and
 * installs a global low-level mouse hook, so the handle exists before the first SetPos. Each mouse
 * move reported to the hook repositions the window by the stored offset. Closing or disposing
 * removes the hook, whose id sits in a static field shared by all instances.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Libraries;

namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
	public sealed class DragablePreviewAborner : Window, IDisposable
	{
		/// <summary>
		/// Held in a field so the delegate handed to native code stays referenced by this window
		/// and is not garbage-collected while the hook is installed.
		/// </summary>
		private NativeMethods.LowLevelMouseProc _mouseHookCallback;

		/// <summary>
		/// Holds the constructor offsets negated; SetPos subtracts it, so the window's corner lands
		/// at the cursor plus the original offsets.
		/// </summary>
		private NativeMethods.POINT _vectorOffset;

		private static IntPtr _mouseHookId;

		private IntPtr _spHandle;

		private int _width;

		private int _height;

		private bool _isClosed;

		static DragablePreviewAborner()
		{
			// These metadata overrides make every instance transparent-capable, not activated when
			// shown, absent from the taskbar, topmost and chromeless, so the preview does not take
			// focus away.
			Window.AllowsTransparencyProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(true));
			Window.ShowActivatedProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(false));
			Window.ShowInTaskbarProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(false));
			Window.TopmostProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(true));
			Window.WindowStyleProperty.OverrideMetadata(typeof(DragablePreviewAborner), new FrameworkPropertyMetadata(WindowStyle.None));
		}

		public DragablePreviewAborner(FrameworkElement abornerElement, int leftOffset, int topOffset)
		{
			_vectorOffset = new NativeMethods.POINT(-leftOffset, -topOffset);
			// A VisualBrush paints the live element, so the window shows whatever that element
			// renders without re-parenting it.
			base.Background = new VisualBrush(abornerElement);
			this.ResolveAddin(abornerElement.Width, abornerElement.Height);
			ShowPane();
		}

		private NativeMethods.LowLevelMouseProc MouseHookProc
		{
			get
			{
				return this._mouseHookCallback ?? (this._mouseHookCallback = HookCallback);
			}
		}

		public bool IsClosed
		{
			get
			{
				return this._isClosed;
			}
			set
			{
				this._isClosed = value;
			}
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			// The native handle only exists once the source is initialized, which is why it and
			// the hook are set up here rather than in the constructor.
			this._spHandle = new WindowInteropHelper(this).Handle;
			int windowLong = NativeMethods.GetWindowLong(this._spHandle, -20);
			// ORs two extended-style bits into the style just read instead of replacing it.
			int num = NativeMethods.SetWindowLong(this._spHandle, -20, windowLong | 32 | 134217728);
			Process currentProcess = Process.GetCurrentProcess();
			try
			{
				ProcessModule mainModule = currentProcess.MainModule;
				try
				{
					// Thread id 0 makes the hook global, so moves are reported even while the
					// cursor is outside this application's windows.
					_mouseHookId = NativeMethods.SetWindowsHookEx(NativeMethods.WindowsHook.WH_MOUSE_LL, this.MouseHookProc, NativeMethods.GetModuleHandle(mainModule.ModuleName), 0u);
				}
				finally
				{
					if (mainModule != null)
					{
						mainModule.Dispose();
					}
				}
			}
			finally
			{
				if (currentProcess != null)
				{
					currentProcess.Dispose();
				}
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// Removes the hook before marking the window closed, so mouse moves stop reaching a
			// closing window.
			this.Dispose();
			this.IsClosed = true;
		}

		public void Close()
		{
			// Skips Window.Close once OnClosing has already run for this window.
			if (!this.IsClosed)
			{
				base.Close();
			}
		}

		private void ShowPane()
		{
			NativeMethods.POINT point;
			// Placing the window at the cursor right after Show keeps it from appearing at a
			// default location until the first mouse move.
			NativeMethods.GetCursorPos(out point);
			base.Show();
			this.SetPos(point);
		}

		private void ResolveAddin(double addinWidth, double addinHeight)
		{
			base.Width = addinWidth;
			base.Height = addinHeight;
			this._width = (int)addinWidth;
			this._height = (int)addinHeight;
		}

		private void SetPos(NativeMethods.POINT point)
		{
			// Example: cursor at (500, 300) with constructor offsets (-10, -4) gives a top-left
			// corner of (490, 296). SWP_NOSIZE makes SetWindowPos ignore the width and height
			// arguments.
			bool flag = NativeMethods.SetWindowPos(this._spHandle, IntPtr.Zero, point.x - this._vectorOffset.x, point.y - this._vectorOffset.y, this._width, this._height, NativeMethods.SetWindowPosFlags.SWP_NOCATIVATE | NativeMethods.SetWindowPosFlags.SWP_NOCOPYBITS | NativeMethods.SetWindowPosFlags.SWP_NOOWNERZORDER | NativeMethods.SetWindowPosFlags.SWP_NOREDRAW | NativeMethods.SetWindowPosFlags.SWP_NOSENDCHANGING | NativeMethods.SetWindowPosFlags.SWP_NOSIZE | NativeMethods.SetWindowPosFlags.SWP_NOTZORDER | NativeMethods.SetWindowPosFlags.SWP_SHOWWINDOW);
		}

		private IntPtr HookCallback(int code, IntPtr wParam, IntPtr lParam)
		{
			// Negative hook codes must be passed on unprocessed.
			if (code >= 0)
			{
				NativeMethods.MSLLHOOKSTRUCT mSLLHOOKSTRUCT = (NativeMethods.MSLLHOOKSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(NativeMethods.MSLLHOOKSTRUCT));
				NativeMethods.MouseMessages mouseMessages = (NativeMethods.MouseMessages)((int)wParam);
				if (mouseMessages == NativeMethods.MouseMessages.WM_MOUSEMOVE)
				{
					mSLLHOOKSTRUCT.NormalizeMousePosition();
					this.SetPos(mSLLHOOKSTRUCT.pt);
				}
			}
			// Every event is forwarded, so other hooks and applications still receive it.
			return NativeMethods.CallNextHookEx(DragablePreviewAborner._mouseHookId, code, wParam, lParam);
		}

		public void Dispose()
		{
			// Skipped when no hook was installed.
			if (DragablePreviewAborner._mouseHookId != IntPtr.Zero)
			{
				bool flag = NativeMethods.UnhookWindowsHookEx(DragablePreviewAborner._mouseHookId);
			}
		}
	}
}
