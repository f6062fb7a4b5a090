/*
 * Lets the user resize the two grid columns or rows on either side of this splitter by dragging
 * it. The drag runs in three steps. Pressing the left button records the neighbouring definitions.
 * The first permitted mouse move shows a borderless transparent window painted with a gradient and
 * installs a low-level mouse hook. The hook then stretches that window from the splitter's start
 * position to the cursor, clamped by the neighbours' limits, and records the signed offset.
 * Releasing the button removes the hook, closes the window and writes new absolute or star sizes
 * into both neighbours before raising the completion events.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Drag;

namespace GarsaVik.Client.LayoutControls.Controls.ExtendedGrid
{
  public sealed class ExtendedGridSplitter : DragBase, IDisposable
  {
    private Grid _grid;
    /// <summary>
    /// Holds the hook delegate for as long as the splitter lives, so the native hook never calls
    /// into a collected delegate.
    /// </summary>
    private NativeMethods.LowLevelMouseProc _currentMouseProc;
    /// <summary>
    /// One brush shared by every feedback window; its stops are refilled at each drag start and its
    /// direction is flipped by Move.
    /// </summary>
    private readonly LinearGradientBrush _background;
    private Window _aborner;
    private IntPtr _hwnd;
    private IntPtr _mouseHookId;
    /// <summary>
    /// Screen position of the splitter's top-left corner, including its margin, captured on the
    /// first move of a drag; Move measures every drag against it.
    /// </summary>
    private NativeMethods.POINT _originPos;
    /// <summary>
    /// Signed drag distance in hook coordinates, negative toward the previous cell; converted to
    /// layout units with the DPI scale on release.
    /// </summary>
    private int _offset;
    private bool _isEnableResize;
    private ColumnDefinition _prevColumn;
    private ColumnDefinition _nextColumn;
    private RowDefinition _prevRow;
    private RowDefinition _nextRow;
    /// <summary>
    /// Makes the one-time setup in HandleMouseMove run once per drag; cleared at the end of
    /// HandleMouseLeftButtonUp.
    /// </summary>
    private bool _actionInitialized;

    /// <summary>
    /// The cell before the splitter in the resize direction; null when the grid's definition does
    /// not implement ICellDefinition.
    /// </summary>
    private ICellDefinition PrevCell
    {
      get
      {
        return ResizeDirection == Orientation.Horizontal ? _grid.ColumnDefinitions[Grid.GetColumn(this) - 1] as ICellDefinition : _grid.RowDefinitions[Grid.GetRow(this) - 1] as ICellDefinition;
      }
    }

    private ICellDefinition NextCell
    {
      get
      {
        return ResizeDirection == Orientation.Horizontal ? _grid.ColumnDefinitions[Grid.GetColumn(this) + 1] as ICellDefinition : _grid.RowDefinitions[Grid.GetRow(this) + 1] as ICellDefinition;
      }
    }

    /// <summary>
    /// Creates the delegate on first use and then reuses the cached instance for each hook
    /// installation.
    /// </summary>
    private NativeMethods.LowLevelMouseProc CurrentMouseProc => _currentMouseProc ?? (_currentMouseProc = HookCallback);

    public Dock MovingDirection
    {
      get { return (Dock)GetValue(MovingDirectionProperty); }
      set { SetValue(MovingDirectionProperty, value); }
    }

    public Orientation ResizeDirection
    {
      get { return (Orientation)GetValue(ResizeDirectionProperty); }
      set { SetValue(ResizeDirectionProperty, value); }
    }

    public event EventHandler BeforeResize;
    public event EventHandler AfterResize;
    public event EventHandler ResizeCompleted;

    public static readonly DependencyProperty MovingDirectionProperty = DependencyProperty.Register("MovingDirection", typeof(Dock), typeof(DragBase), new PropertyMetadata(Dock.Left));
    public static readonly DependencyProperty ResizeDirectionProperty = DependencyProperty.Register("ResizeDirection", typeof(Orientation), typeof(ExtendedGridSplitter), new PropertyMetadata(Orientation.Horizontal, ResizeDirectionPropertyChangedCallback));

    static ExtendedGridSplitter()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ExtendedGridSplitter), new FrameworkPropertyMetadata(typeof(ExtendedGridSplitter)));
    }

    public ExtendedGridSplitter()
      : base(false)
    {
      _background = new LinearGradientBrush();
      _isEnableResize = true;
      // Re-evaluates on each hover whether either neighbour forbids resizing; a neighbour that is
      // not an ICellDefinition counts as allowing it.
      MouseEnter += (sender, args) =>
        {
          if (((PrevCell != null) && !PrevCell.IsEnableResize) || ((NextCell != null) && !NextCell.IsEnableResize))
          {
            _isEnableResize = false;
            return;
          }
          _isEnableResize = true;
        };
      // Sets the initial drag mode from the default ResizeDirection;
      // ResizeDirectionPropertyChangedCallback keeps it in step with later changes.
      MoveDirection = ResizeDirection == Orientation.Horizontal ? MoveDirection.HorizontalCenterHorizontal : MoveDirection.VerticalCenterVertical;
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // The splitter needs a Grid as its direct parent, because every later step reads that grid's
      // definitions by the splitter's own index.
      _grid = Parent as Grid;
      if (_grid == null)
      {
        throw new Exception("Parent visual is not Grid");
      }
    }

    /// <summary>
    /// Caches the definitions on both sides of the splitter so later steps can read and write them
    /// directly. It also resets the offset, so a release with no movement applies a zero change.
    /// </summary>
    private void HandleMouseLeftButtonDown()
    {
      _offset = 0;
      if (ResizeDirection == Orientation.Horizontal)
      {
        int index = Grid.GetColumn(this);
        _prevColumn = _grid.ColumnDefinitions[index - 1];
        _nextColumn = _grid.ColumnDefinitions[index + 1];
        if (index == 0)
        {
          throw new Exception("Previous column does not exist");
        }
        if (index + 1 >= _grid.ColumnDefinitions.Count)
        {
          throw new Exception("Next column does not exist");
        }
      }
      else
      {
        int index = Grid.GetRow(this);
        _prevRow = _grid.RowDefinitions[index - 1];
        _nextRow = _grid.RowDefinitions[index + 1];
        if (index == 0)
        {
          throw new Exception("Previous row does not exist");
        }
        if (index + 1 >= _grid.RowDefinitions.Count)
        {
          throw new Exception("Next row does not exist");
        }
      }
    }

    private void HandleMouseMove()
    {
      if (_actionInitialized == false)
      {
        _actionInitialized = true;
        if (BeforeResize != null)
        {
          BeforeResize(this, EventArgs.Empty);
        }
        _background.GradientStops.Clear();
        // The gradient stops come from theme resources; if a lookup returns null that stop is left
        // out.
        object color1 = Application.Current.FindResource(new ComponentResourceKey(typeof(ColorScheme), "Theme.NormeRix.ExtendedGridSplitter.Gradient.Stop1"));
        if (color1 != null)
        {
          _background.GradientStops.Add(new GradientStop((Color)color1, 0));
        }
        object color2 = Application.Current.FindResource(new ComponentResourceKey(typeof(ColorScheme), "Theme.NormeRix.ExtendedGridSplitter.Gradient.Stop2"));
        if (color2 != null)
        {
          _background.GradientStops.Add(new GradientStop((Color)color2, 1));
        }
        Point pos = Mouse.GetPosition(this);
        NativeMethods.POINT pointer;
        NativeMethods.GetCursorPos(out pointer);
        // Converts the splitter-relative cursor position and margins by the DPI scale and
        // subtracts them from the screen cursor. Example with scale 1: cursor x 500, local x 3,
        // left margin 2 gives origin x 495.
        _originPos = new NativeMethods.POINT((int)((pointer.x - (pos.X) / CommonHelper.DpiXScale) - Margin.Left / CommonHelper.DpiXScale), (int)((pointer.y - (pos.Y) / CommonHelper.DpiYScale) - Margin.Top / CommonHelper.DpiYScale));
        // Starts with zero extent along the drag axis and the splitter's full thickness across it,
        // so the window is invisible until Move widens it.
        NativeMethods.POINT size = ResizeDirection == Orientation.Horizontal
                                     ? new NativeMethods.POINT(0, (int)(ActualHeight + Margin.Top + Margin.Bottom))
                                     : new NativeMethods.POINT((int)(ActualWidth + Margin.Left + Margin.Right), 0);
        SetPosition(_originPos, size);
        _aborner = new Window
                     {
                       AllowsTransparency = true,
                       WindowStyle = WindowStyle.None,
                       ShowActivated = false,
                       ShowInTaskbar = false,
                       ResizeMode = ResizeMode.NoResize,
                       Width = 0,
                       Height = 0,
                       Background = _background
                     };
        // The extended styles are also applied here, because the window handle may first exist
        // when the source is initialized.
        _aborner.SourceInitialized += AbornerOnSourceInitialized;
        _aborner.Show();
        // Installed after Show so that SetMouseHook can read the feedback window's handle.
        SetMouseHook();
      }
    }

    private void HandleMouseLeftButtonUp()
    {
      // Runs before the null check so the hook is always released, even when no feedback window
      // was ever shown.
      UnsetMouseHook();
      if (_aborner == null)
      {
        return;
      }
      _aborner.Close();
      _aborner = null;

      if (ResizeDirection == Orientation.Horizontal)
      {
        if (_nextColumn != null && _prevColumn != null)
        {
          if (_prevColumn.Width.IsAbsolute)
          {
            // Absolute sizes move by the drag distance in layout units. The previous cell grows by
            // the offset and the next shrinks by the same amount, and neither goes below zero.
            _prevColumn.Width = new GridLength(Math.Max(0, _prevColumn.ActualWidth + (_offset * CommonHelper.DpiXScale)));
          }
          if (_nextColumn.Width.IsAbsolute)
          {
            _nextColumn.Width = new GridLength(Math.Max(0, _nextColumn.ActualWidth - (_offset * CommonHelper.DpiXScale)));
          }
          // Runs only when both neighbours are star-sized. When only one is absolute, just that one
          // is set above and the rest of the layout absorbs the change.
          if (_nextColumn.Width.IsStar && _prevColumn.Width.IsStar)
          {
            // Converts actual pixel widths back into star weights through the ratio of total star
            // weight to total star width. Example: two 1* columns 200 wide give scale 2/400 =
            // 0.005. An offset of -30 at scale 1 gives 170*0.005 = 0.85 and 230*0.005 = 1.15, so
            // the total weight stays 2.
            var columns = _grid.ColumnDefinitions.Where(x => x.Width.IsStar).ToArray();
            var sumWidth = columns.Sum(x => x.ActualWidth);
            var sumValue = columns.Sum(x => x.Width.Value);
            var scale = sumValue / sumWidth;
            double offsetPrevWidth;
            double offsetNextWidth;
            if (_offset < 0)
            {
              offsetPrevWidth = (_prevColumn.ActualWidth + (_offset * CommonHelper.DpiXScale)) * scale;
              offsetNextWidth = (_nextColumn.ActualWidth - (_offset * CommonHelper.DpiXScale)) * scale;
            }
            else
            {
              offsetPrevWidth = (_prevColumn.ActualWidth + (_offset * CommonHelper.DpiXScale)) * scale;
              offsetNextWidth = (_nextColumn.ActualWidth - (_offset * CommonHelper.DpiXScale)) * scale;
            }
            _prevColumn.Width = new GridLength(Math.Max(0, offsetPrevWidth), GridUnitType.Star);
            _nextColumn.Width = new GridLength(Math.Max(0, offsetNextWidth), GridUnitType.Star);
          }
        }
      }
      else
      {
        if (_nextRow != null && _prevRow != null)
        {
          if (_prevRow.Height.IsAbsolute)
          {
            _prevRow.Height = new GridLength(Math.Max(0, _prevRow.ActualHeight + (_offset * CommonHelper.DpiYScale)));
          }
          if (_nextRow.Height.IsAbsolute)
          {
            _nextRow.Height = new GridLength(Math.Max(0, _nextRow.ActualHeight - (_offset * CommonHelper.DpiYScale)));
          }
          // Same star conversion as for columns, using heights and the vertical DPI scale.
          if (_nextRow.Height.IsStar && _prevRow.Height.IsStar)
          {
            var rows = _grid.RowDefinitions.Where(x => x.Height.IsStar).ToArray();
            var sumHeight = rows.Sum(x => x.ActualHeight);
            var sumValue = rows.Sum(x => x.Height.Value);
            var scale = sumValue / sumHeight;
            double offsetPrevHeight;
            double offsetNextHeight;
            if (_offset < 0)
            {
              offsetPrevHeight = (_prevRow.ActualHeight + (_offset * CommonHelper.DpiYScale)) * scale;
              offsetNextHeight = (_nextRow.ActualHeight - (_offset * CommonHelper.DpiYScale)) * scale;
            }
            else
            {
              offsetPrevHeight = (_prevRow.ActualHeight + (_offset * CommonHelper.DpiYScale)) * scale;
              offsetNextHeight = (_nextRow.ActualHeight - (_offset * CommonHelper.DpiYScale)) * scale;
            }
            _prevRow.Height = new GridLength(Math.Max(0, offsetPrevHeight), GridUnitType.Star);
            _nextRow.Height = new GridLength(Math.Max(0, offsetNextHeight), GridUnitType.Star);
          }
        }
      }

      // Only an ExtendedGrid parent is told about the change; a plain Grid parent just gets the
      // new sizes.
      var grid = Parent as ExtendedGrid;
      if (grid != null)
      {
        grid.OnLayoutChanged(this);
      }

      // AfterResize is raised before ResizeCompleted, and both come after the sizes are written
      // and the grid has been notified.
      if (AfterResize != null)
      {
        AfterResize(this, EventArgs.Empty);
      }
      if (ResizeCompleted != null)
      {
        ResizeCompleted(this, EventArgs.Empty);
      }
      _actionInitialized = false;
    }

    protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Double-clicks and hovers over a locked neighbour start no drag, so no definitions are
      // cached for that press.
      if (!_isEnableResize || e.ClickCount > 1)
      {
        return;
      }
      base.OnMouseLeftButtonDown(sender, e);
      HandleMouseLeftButtonDown();
    }

    protected override void OnMouseMove(object sender, MouseEventArgs e)
    {
      // The base handler runs first, so IsDragAllowed and DragAllowedByPixelLimit reflect this
      // move before they are tested.
      base.OnMouseMove(sender, e);
      if (!IsDragAllowed || !DragAllowedByPixelLimit)
      {
        return;
      }
      HandleMouseMove();
    }

    protected override void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonUp(sender, e);
      HandleMouseLeftButtonUp();
    }

    /// <summary>
    /// Limits the drag distance in size.x. column1 is the shrinking cell: it may not fall below its
    /// MinWidth or below zero. column2 is the growing cell: it may not pass its MaxWidth. Example
    /// with scale 1: ActualWidth 100, MinWidth 20 and a 120 drag give 80.
    /// </summary>
    private static void CheckHorizontalOffset(ref NativeMethods.POINT size, ColumnDefinition column1, ColumnDefinition column2)
    {
      if ((size.x * CommonHelper.DpiXScale) > column1.ActualWidth - column1.MinWidth)
      {
        size.x = (int)((column1.ActualWidth - column1.MinWidth) / CommonHelper.DpiXScale);
      }
      // With the default infinite MaxWidth this limit never applies.
      if ((size.x * CommonHelper.DpiXScale) > column2.MaxWidth - column2.ActualWidth)
      {
        size.x = (int)((column2.MaxWidth - column2.ActualWidth) / CommonHelper.DpiXScale);
      }
      if ((size.x * CommonHelper.DpiXScale) > column1.ActualWidth)
      {
        size.x = (int)(column1.ActualWidth / CommonHelper.DpiXScale);
      }
    }

    /// <summary>
    /// Applies the same three limits as CheckHorizontalOffset to heights, with row1 shrinking and
    /// row2 growing.
    /// </summary>
    private void CheckVerticalOffset(ref NativeMethods.POINT size, RowDefinition row1, RowDefinition row2)
    {
      if ((size.y * CommonHelper.DpiYScale) > row1.ActualHeight - row1.MinHeight)
      {
        size.y = (int)((row1.ActualHeight - row1.MinHeight) / CommonHelper.DpiYScale);
      }
      if ((size.y * CommonHelper.DpiYScale) > row2.MaxHeight - row2.ActualHeight)
      {
        size.y = (int)((row2.MaxHeight - row2.ActualHeight) / CommonHelper.DpiYScale);
      }
      if ((size.y * CommonHelper.DpiYScale) > row1.ActualHeight)
      {
        size.y = (int)(row1.ActualHeight / CommonHelper.DpiYScale);
      }
    }

    /// <summary>
    /// Called from the hook for each mouse move. The position is locked to the origin on the cross
    /// axis. The window is stretched from the origin toward the cursor, and the gradient is turned
    /// so it runs away from the splitter.
    /// </summary>
    private void Move(NativeMethods.POINT pos)
    {
      if (!IsDragAllowed)
      {
        return;
      }
      NativeMethods.POINT size;
      if (ResizeDirection == Orientation.Horizontal)
      {
        pos.y = _originPos.y;
        size = new NativeMethods.POINT(0, (int)(ActualHeight + Margin.Top + Margin.Bottom));
        if (pos.x < _originPos.x)
        {
          // Dragging toward the previous column: the window's left edge follows the cursor.
          // Example: origin 400 and cursor 370 give width 30, left edge 370 and offset -30.
          size.x = _originPos.x - pos.x;
          CheckHorizontalOffset(ref size, _prevColumn, _nextColumn);
          pos.x = _originPos.x - size.x;
          _offset = -size.x;
          _background.StartPoint = new Point(0, 0.5);
          _background.EndPoint = new Point(1, 0.5);
        }
        else
        {
          // Dragging toward the next column: the left edge stays at the origin and only the width
          // grows, here limited by the next column's minimum.
          size.x = pos.x - _originPos.x;
          pos.x = _originPos.x;
          CheckHorizontalOffset(ref size, _nextColumn, _prevColumn);
          _offset = size.x;
          _background.StartPoint = new Point(1, 0.5);
          _background.EndPoint = new Point(0, 0.5);
        }
        // Only the cross-axis thickness is divided by the DPI scale; the drag extent is already in
        // hook coordinates.
        size.y = (int)(size.y / CommonHelper.DpiYScale);
      }
      else
      {
        pos.x = _originPos.x;
        size = new NativeMethods.POINT((int)(ActualWidth + Margin.Left + Margin.Right), 0);
        if (pos.y < _originPos.y)
        {
          size.y = _originPos.y - pos.y;
          CheckVerticalOffset(ref size, _prevRow, _nextRow);
          pos.y = _originPos.y - size.y;
          _offset = -size.y;
          _background.StartPoint = new Point(0.5, 0);
          _background.EndPoint = new Point(0.5, 1);
        }
        else
        {
          size.y = pos.y - _originPos.y;
          pos.y = _originPos.y;
          CheckVerticalOffset(ref size, _nextRow, _prevRow);
          _offset = size.y;
          _background.StartPoint = new Point(0.5, 1);
          _background.EndPoint = new Point(0.5, 0);
        }
        size.x = (int)(size.x / CommonHelper.DpiXScale);
      }
      SetPosition(pos, size);
    }

    /// <summary>
    /// Moves and resizes the feedback window in one native call. The flags leave activation and
    /// z-order untouched and keep the window shown.
    /// </summary>
    private void SetPosition(NativeMethods.POINT pos, NativeMethods.POINT size)
    {
      NativeMethods.SetWindowPos(_hwnd, IntPtr.Zero, pos.x, pos.y, size.x, size.y,
                                NativeMethods.SetWindowPosFlags.SWP_DEFERERASE |
                                NativeMethods.SetWindowPosFlags.SWP_NOCATIVATE |
                                NativeMethods.SetWindowPosFlags.SWP_NOCOPYBITS |
                                NativeMethods.SetWindowPosFlags.SWP_NOOWNERZORDER |
                                NativeMethods.SetWindowPosFlags.SWP_NOREDRAW |
                                NativeMethods.SetWindowPosFlags.SWP_NOTZORDER |
                                NativeMethods.SetWindowPosFlags.SWP_SHOWWINDOW);
    }

    private static void ResizeDirectionPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      var splitter = sender as ExtendedGridSplitter;
      if (splitter == null)
      {
        return;
      }
      // Keeps DragBase's movement mode matched to the new orientation.
      splitter.MoveDirection = (Orientation)e.NewValue == Orientation.Horizontal ? MoveDirection.HorizontalCenterHorizontal : MoveDirection.VerticalCenterVertical;
    }

    private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
    {
      // A negative code must be passed on unprocessed; the next hook is called in every case, so
      // other hooks still see each event.
      if (nCode >= 0)
      {
        var hookStruct = (NativeMethods.MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MSLLHOOKSTRUCT));
        switch ((NativeMethods.MouseMessages)(int)wParam)
        {
          case NativeMethods.MouseMessages.WM_MOUSEMOVE:
            hookStruct.NormalizeMousePosition();
            Move(hookStruct.pt);
            break;
        }
      }
      return NativeMethods.CallNextHookEx(_mouseHookId, nCode, wParam, lParam);
    }

    private void AbornerOnSourceInitialized(object sender, EventArgs eventArgs)
    {
      // Marks the window click-through and non-activating, so the grid under it keeps receiving
      // mouse input and focus.
      _hwnd = new WindowInteropHelper((Window)sender).Handle;
      int styles = NativeMethods.GetWindowLong(_hwnd, -20/*GWL_EXSTYLE*/);
      NativeMethods.SetWindowLong(_hwnd, -20, styles | 0x00000020/*WS_EX_TRANSPARENT*/ | 0x08000000/*WS_EX_NOACTIVATE*/);
    }

    private void SetMouseHook()
    {
      // Requires that the feedback window has been shown, since its handle is read here.
      _hwnd = new WindowInteropHelper(_aborner).Handle;
      int styles = NativeMethods.GetWindowLong(_hwnd, -20/*GWL_EXSTYLE*/);
      NativeMethods.SetWindowLong(_hwnd, -20, styles | 0x00000020/*WS_EX_TRANSPARENT*/ | 0x08000000/*WS_EX_NOACTIVATE*/);
      using (Process curProcess = Process.GetCurrentProcess())
      using (ProcessModule curModule = curProcess.MainModule)
      {
        // A global low-level mouse hook, so move events keep arriving while the cursor is over the
        // feedback window or outside the application.
        _mouseHookId = NativeMethods.SetWindowsHookEx(NativeMethods.WindowsHook.WH_MOUSE_LL, CurrentMouseProc, NativeMethods.GetModuleHandle(curModule.ModuleName), 0);
      }
    }

    private void UnsetMouseHook()
    {
      if (_mouseHookId != IntPtr.Zero)
      {
        NativeMethods.UnhookWindowsHookEx(_mouseHookId);
      }
    }

    /// <summary>
    /// Removes any hook still installed, for example when the control goes away mid-drag.
    /// </summary>
    public void Dispose()
    {
      UnsetMouseHook();
    }

    /// <summary>
    /// Runs a whole drag without mouse movement, so the offset stays zero. Absolute neighbours are
    /// pinned to their current actual sizes, and star neighbours are reweighted to match their
    /// current actual proportions. It also briefly shows and closes the feedback window.
    /// </summary>
    public void ResetSplitterPosition(ExtendedGridSplitter splitter)
    {
      HandleMouseLeftButtonDown();
      HandleMouseMove();
      HandleMouseLeftButtonUp();
    }
  }
}
