/*
 * Turns a press-and-move on a list, grid, tree or other element into an OLE drag whose preview
 * image follows the cursor. OnMouseButtonDown arms the drag and records the press point.
 * OnMouseMove starts the drag once a threshold is passed, and OpenQueue builds the preview, blocks
 * in DoDragDrop and then tears everything down through CloseDrive. The preview window runs on its
 * own STA thread. Each frame, the UI thread renders the dragged visual into a pixel buffer and
 * posts it to that thread, because WPF objects can only be used on the thread that created them.
 * The preview state is static, so all instances share it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
using GarsaVik.Model;
using NLog;

namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
	public class DragablePreviewHelper
	{
		/// <summary>
		/// Set by a single-click press and cleared by release or by the move that starts a drag, so
		/// one press starts at most one drag.
		/// </summary>
		private bool _drag;

		/// <summary>
		/// Preview window opacity. List, grid and tree drags set it to 0.7, and the fallback path
		/// uses whatever value is current.
		/// </summary>
		private double _opacity = 1.0;

		private static DragablePreviewAborner _dpAborner;

		private static Thread _dragThread;

		private static Border _visualLayer;

		private static FrameworkElement _aborner;

		private static WriteableBitmap _bitmap;

		/// <summary>
		/// Filled on the UI thread and read on the drag thread; a plain int array can be shared
		/// across threads where WPF bitmaps cannot.
		/// </summary>
		private static int[] _aBuffer;

		private static int _stride;

		private static RenderTargetBitmap _rtb;

		private readonly DoubleAnimation _opacityAnimation;

		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		private bool _verticalMouseHandleIsEnabled;

		public bool VerticalMouseHandleIsEnabled
		{
			get
			{
				return this._verticalMouseHandleIsEnabled;
			}
			set
			{
				this._verticalMouseHandleIsEnabled = value;
			}
		}

		public FrameworkElement AbornerElement { get; set; }

		public static Point MousePosition { get; private set; }

		public static int Width { get; private set; }

		public static int Height { get; private set; }

		public DragablePreviewHelper()
		{
			this._opacity = 1.0;
			DoubleAnimation doubleAnimation = new DoubleAnimation();
			doubleAnimation.From = new double?(0.0);
			doubleAnimation.To = new double?(1.0);
			doubleAnimation.Duration = TimeSpan.FromSeconds(0.2);
			this._opacityAnimation = doubleAnimation;
			// Frozen so the drag thread can apply this animation even though it was created on
			// another thread.
			this._opacityAnimation.Freeze();
		}

		public void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Double clicks never arm a drag.
			if (e.ClickCount > 1)
			{
				return;
			}
			this._drag = true;
			// Stored relative to the sender, and later compared with positions taken relative to
			// the same sender.
			DragablePreviewHelper.MousePosition = e.GetPosition((IInputElement)sender);
		}

		public DragDropEffects? OnMouseMove(object sender, MouseEventArgs e, object data)
		{
			if (!this._drag)
			{
				return null;
			}
			Point position = e.GetPosition((IInputElement)sender);
			// The threshold is the default value of ScrollBox.MinimumForDragProperty, not a value
			// set on an instance. Vertical movement counts only when VerticalMouseHandleIsEnabled
			// is true.
			bool flag = Math.Abs(DragablePreviewHelper.MousePosition.X - position.X) > (int)ScrollBox.MinimumForDragProperty.DefaultMetadata.DefaultValue;
			if (this.VerticalMouseHandleIsEnabled && Math.Abs(DragablePreviewHelper.MousePosition.Y - position.Y) > (int)ScrollBox.MinimumForDragProperty.DefaultMetadata.DefaultValue)
			{
				flag = true;
			}
			if (!flag)
			{
				return null;
			}
			// Disarmed before the blocking drag, so moves raised afterwards cannot start a second
			// one.
			this._drag = false;
			ListBox listBox = sender as ListBox;
			if (listBox != null)
			{
				// An unbound ListBox never starts a drag.
				if (listBox.ItemsSource == null)
				{
					return null;
				}
				this._opacity = 0.7;
				// Each branch maps the element under the mouse to its row or item container and
				// previews that container; if there is no container, no drag starts.
				FrameworkElement frameworkElement = listBox.ContainerFromElement((DependencyObject)e.OriginalSource) as FrameworkElement;
				if (frameworkElement != null)
				{
					return new DragDropEffects?(this.OpenQueue(listBox, data, frameworkElement, false));
				}
				return null;
			}
			GridControl gridControl = sender as GridControl;
			if (gridControl != null)
			{
				this._opacity = 0.7;
				FrameworkElement frameworkElement2 = gridControl.View.GetRowElementByTreeElement((DependencyObject)e.OriginalSource);
				if (frameworkElement2 != null)
				{
					return new DragDropEffects?(this.OpenQueue(gridControl, data, frameworkElement2, false));
				}
				return null;
			}
			TreeView treeView = sender as TreeView;
			if (treeView != null)
			{
				this._opacity = 0.7;
				BaseTreeViewItem baseTreeViewItem = ExVisualTreeHelper.FindVisualParent<ItemsControl>((DependencyObject)e.OriginalSource) as BaseTreeViewItem;
				if (baseTreeViewItem == null || baseTreeViewItem.RowElement == null)
				{
					return null;
				}
				return new DragDropEffects?(this.OpenQueue(treeView, data, baseTreeViewItem.RowElement, false));
			}
			FrameworkElement frameworkElement3 = sender as FrameworkElement;
			if (frameworkElement3 != null)
			{
				// Any other element previews AbornerElement and keeps the offset taken from the
				// press point.
				return new DragDropEffects?(this.OpenQueue(frameworkElement3, data, this.AbornerElement, true));
			}
			return null;
		}

		public void OnMouseButtonUp(object sender, MouseButtonEventArgs e)
		{
			this._drag = false;
		}

		public static void OnClose(object sender, EventArgs e)
		{
			if (DragablePreviewHelper._dpAborner != null)
			{
				DragablePreviewHelper.CloseDrive();
			}
		}

		private static void CloseDrive()
		{
			if (DragablePreviewHelper._dragThread == null)
			{
				return;
			}
			// Unsubscribed first, so no more frames are rendered or posted to a thread that is
			// about to stop.
			CompositionTargetEx.FrameUpdating -= DragablePreviewHelper.CompositionTargetEx_FrameUpdating;
			Dispatcher dispatcher = Dispatcher.FromThread(DragablePreviewHelper._dragThread);
			if (dispatcher != null)
			{
				try
				{
					// The preview window belongs to the drag thread, so it is closed there
					// synchronously. The dispatcher shutdown that follows ends Dispatcher.Run and
					// lets the thread finish.
					dispatcher.Invoke(new Action(DragablePreviewHelper.AttachOutline));
					dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
				}
				catch (TaskCanceledException ex)
				{
					DragablePreviewHelper._logger.Error(ex);
				}
			}
			DragablePreviewHelper._rtb = null;
			DragablePreviewHelper._aborner = null;
			// With the thread cleared, later CloseDrive calls and any late frame callback do
			// nothing.
			DragablePreviewHelper._dragThread = null;
		}

		private DragDropEffects OpenQueue(DependencyObject source, object data, FrameworkElement bounds, bool centralElementMouse = false)
		{
			if (bounds == null)
			{
				// A missing row or AbornerElement fails the drag with an exception instead of
				// returning null.
				throw new OperationFailedException(GarsaVikClientValidationRes.Instance.UnableToCreateDragging, 11511);
			}
			if (centralElementMouse)
			{
				DragablePreviewHelper._aborner = bounds;
			}
			else
			{
				// Rows are copied through a VisualBrush into a detached Border, so the row stays
				// in its own tree.
				Border border = new Border();
				border.Background = new VisualBrush(bounds);
				DragablePreviewHelper._aborner = border;
			}
			FrameworkElement aborner = DragablePreviewHelper._aborner;
			double num;
			// An unset (NaN) Width falls back to the laid-out ActualWidth. For example, an
			// ActualWidth of 120.6 sizes the preview at 120.6 and sets the static Width to 120.
			if (!double.IsNaN(bounds.Width))
			{
				num = bounds.Width;
			}
			else
			{
				num = bounds.ActualWidth;
			}
			double width = num;
			aborner.Width = width;
			DragablePreviewHelper.Width = (int)width;
			FrameworkElement aborner2 = DragablePreviewHelper._aborner;
			double num2;
			if (!double.IsNaN(bounds.Height))
			{
				num2 = bounds.Height;
			}
			else
			{
				num2 = bounds.ActualHeight;
			}
			double height = num2;
			aborner2.Height = height;
			DragablePreviewHelper.Height = (int)height;
			double offsetX = -DragablePreviewHelper.MousePosition.X;
			double offsetY = -DragablePreviewHelper.MousePosition.Y;
			// For copied rows, the offset is the cursor's current position inside the row, so the
			// grab point stays under the cursor. The element path keeps the negated press point.
			if (!centralElementMouse)
			{
				Point point = Mouse.GetPosition(bounds);
				offsetX = -point.X;
				offsetY = -point.Y;
			}
			DragablePreviewHelper._rtb = new RenderTargetBitmap(DragablePreviewHelper.Width, DragablePreviewHelper.Height, 96.0, 96.0, PixelFormats.Pbgra32);
			DragablePreviewHelper._aBuffer = new int[DragablePreviewHelper.Width * DragablePreviewHelper.Height];
			// Pbgra32 uses four bytes per pixel, so a 120-pixel-wide preview has a stride of 480
			// bytes and a buffer of 120 times Height ints.
			DragablePreviewHelper._stride = 4 * DragablePreviewHelper.Width;
			DragablePreviewHelper._dragThread = new Thread(() =>
			{
				// The layer starts invisible and fades in with the shared animation; its image
				// brush shows the bitmap that ExtractMethod fills.
				Border visualLayer = new Border();
				visualLayer.Width = DragablePreviewHelper.Width;
				visualLayer.Height = DragablePreviewHelper.Height;
				visualLayer.Opacity = 0.0;
				DragablePreviewHelper._visualLayer = visualLayer;
				DragablePreviewAborner previewAborner = new DragablePreviewAborner(DragablePreviewHelper._visualLayer, (int)offsetX, (int)offsetY);
				previewAborner.Opacity = this._opacity;
				DragablePreviewHelper._dpAborner = previewAborner;
				DragablePreviewHelper._bitmap = new WriteableBitmap(new RenderTargetBitmap(DragablePreviewHelper.Width, DragablePreviewHelper.Height, 96.0, 96.0, PixelFormats.Pbgra32));
				DragablePreviewHelper._visualLayer.Background = new ImageBrush(DragablePreviewHelper._bitmap);
				DragablePreviewHelper._visualLayer.BeginAnimation(UIElement.OpacityProperty, this._opacityAnimation);
				// Keeps this thread pumping messages, which its window and the low-level mouse
				// hook installed by that window rely on, until CloseDrive shuts the dispatcher
				// down.
				Dispatcher.Run();
			});
			// WPF windows need an STA thread. Marking the thread as background keeps it from
			// holding the process open.
			DragablePreviewHelper._dragThread.SetApartmentState(ApartmentState.STA);
			DragablePreviewHelper._dragThread.Priority = ThreadPriority.Highest;
			DragablePreviewHelper._dragThread.IsBackground = true;
			DragablePreviewHelper._dragThread.Start();
			CompositionTargetEx.FrameUpdating += new EventHandler<RenderingEventArgs>(DragablePreviewHelper.CompositionTargetEx_FrameUpdating);
			ScrollBox.OnStopScroll();
			Mouse.OverrideCursor = null;
			bool cursorSet = Mouse.SetCursor(GarsaVik.Client.LayoutControls.Tools.Theme.Cursors.ClosedHand);
			// Blocks until the drop completes or is cancelled, while frame updates keep refreshing
			// the preview; teardown runs before the effect is returned.
			DragDropEffects result = DragDrop.DoDragDrop(source, data, DragDropEffects.Move);
			DragablePreviewHelper.CloseDrive();
			return result;
		}

		private static void CompositionTargetEx_FrameUpdating(object sender, RenderingEventArgs e)
		{
			if (DragablePreviewHelper._dragThread == null || DragablePreviewHelper._aborner == null)
			{
				return;
			}
			// The aborner may be a Border outside any visual tree, so it is measured and arranged
			// by hand each frame before rendering.
			DragablePreviewHelper._aborner.Measure(new Size((double)DragablePreviewHelper.Width, (double)DragablePreviewHelper.Height));
			DragablePreviewHelper._aborner.Arrange(new Rect(new Size((double)DragablePreviewHelper.Width, (double)DragablePreviewHelper.Height)));
			DragablePreviewHelper._aborner.UpdateLayout();
			if (DragablePreviewHelper._rtb == null)
			{
				return;
			}
			DragablePreviewHelper._rtb.Clear();
			DragablePreviewHelper._rtb.Render(DragablePreviewHelper._aborner);
			DragablePreviewHelper._rtb.CopyPixels(DragablePreviewHelper._aBuffer, DragablePreviewHelper._stride, 0);
			int[] aBuffer = DragablePreviewHelper._aBuffer;
			// A frame whose pixels are all zero, which is fully transparent in Pbgra32, is not
			// posted, so the previous image stays on screen.
			if (aBuffer.Any(DragablePreviewHelper.ExtractAction))
			{
				Dispatcher dispatcher = Dispatcher.FromThread(DragablePreviewHelper._dragThread);
				if (dispatcher != null)
				{
					// Posted asynchronously, so the UI thread never waits on the drag thread
					// during a frame.
					DispatcherOperation dispatcherOperation = dispatcher.BeginInvoke(new Action(DragablePreviewHelper.ExtractMethod), new object[0]);
				}
			}
		}

		private static void AttachOutline()
		{
			// With the bitmap cleared, any ExtractMethod call already queued returns without
			// writing.
			DragablePreviewHelper._bitmap = null;
			DragablePreviewHelper._visualLayer = null;
			// Dispose removes the mouse hook before the window closes.
			DragablePreviewHelper._dpAborner.Dispose();
			DragablePreviewHelper._dpAborner.Close();
			DragablePreviewHelper._dpAborner = null;
		}

		private static bool ExtractAction(int a)
		{
			return a != 0;
		}

		private static void ExtractMethod()
		{
			if (DragablePreviewHelper._bitmap == null)
			{
				return;
			}
			// Copies the latest full frame from the shared buffer into the bitmap shown by the
			// visual layer.
			DragablePreviewHelper._bitmap.WritePixels(new Int32Rect(0, 0, DragablePreviewHelper.Width, DragablePreviewHelper.Height), DragablePreviewHelper._aBuffer, DragablePreviewHelper._stride, 0);
		}
	}
}
