/*
 * Implements a chart text tool. The first left click stores an anchor point and opens a Window
 * holding a TextBox for typing, and the shared TextProperties object carries text, font and color
 * between that editor, ChartTool and rendering. While a session runs (_isCreateFinish false), the
 * mouse and key overrides move the editor, keep it inside the chart area and react to Enter and
 * Delete, and the main-window and chart handlers end the session. The editor's closing and closed
 * handlers commit the text and mark the session finished. After that, QuoteSymbol draws the text
 * as a bitmap rendered from a temporary editor and cached until _isModify is set again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Client.Chart;
using Client.Contracts;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Client.Contracts.Chart.Settings;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using VectorConverter = Client.Chart.VectorConverter;
using CommandConverter = Client.Chart.CommandConverter;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	/// <summary>
	/// Holds one text annotation: Points[0] is its anchor and _textProperties its content and
	/// style.
	/// </summary>
	public class Text : BaseTool
	{
		/// <summary>
		/// Constructor for a newly drawn tool. It creates empty TextProperties, makes them the
		/// property store seen by the base class, and fills in the default style, font and empty
		/// text.
		/// </summary>
		public Text(): base(GarsaVik.Model.Programming.Chart.ToolType.Text)
		{
			this._textProperties = new TextProperties();
			this.parentPropStore = this._textProperties;
			this.InitTextProperties();
		}

		/// <summary>
		/// Constructor for an existing chart item. It copies properties, text and ChartSectionId
		/// from chartTool, so InitTextProperties is not called here.
		/// </summary>
		public Text(GarsaVik.Model.Client.Chart.IChartTool chartTool): base(chartTool)
		{
			this._textProperties = new TextProperties(chartTool.Properties)
			{
				Text = chartTool.Text,
				ChartSectionId = chartTool.Properties.ChartSectionId
			};
			this.parentPropStore = this._textProperties;
		}

		/// <summary>
		/// Passed to PaneConverter.FreeDatabase for every text box CreateTextBox builds; because it
		/// is public static, a change affects all Text tools.
		/// </summary>
		public static int DefaultDrawLineWidth = 160;

		public static string optionsCount = OutlineService.FreeDatabase(34537);

		/// <summary>
		/// Name given to each editor window in CreateEditor and matched by CloseOpenEditors to find
		/// the editor windows of any Text tool.
		/// </summary>
		public static string DefaultDrawTextEditor = OutlineService.FreeDatabase(34537);

		private const int cEditBorder = 6;

		/// <summary>
		/// The live text box and its host window. Both stay null until CreateEditor runs, and
		/// RenderTextBitmap builds a temporary pair that it detaches from these fields again.
		/// </summary>
		private TextBox _textBox;

		private Window _textEditor;

		/// <summary>
		/// Last size returned by MeasureTextBox; it serves both as the editor size and as the
		/// hit-test box of TestOutline and GetCornerPoints.
		/// </summary>
		private System.Windows.Size _editorSize;

		/// <summary>
		/// Anchor Points[0] passed through ReduceDisk; AdjustEditor compares it with the chart area
		/// and places the editor from it.
		/// </summary>
		private Point _drawPoint;

		/// <summary>
		/// Offset between Points[0] and the mouse at drag start, stored by SetDragOffset so that
		/// EditSymbol moves the anchor without it jumping to the cursor.
		/// </summary>
		private double _deltaX = 0;

		private double _deltaY = 0;

		/// <summary>
		/// Set by the Delete key; it makes OnEditorClosing drop the tool (PointsCount = 0) instead
		/// of committing the text.
		/// </summary>
		private bool _needDeleted = false;

		/// <summary>
		/// Set by ApplyTextStyle so that ApplyEditedText commits the text even when only the style
		/// changed.
		/// </summary>
		private bool _styleChanged = false;

		/// <summary>
		/// True while a left-button drag moves the editor; the main-window key handlers and
		/// ViewEditor ignore keys during that time.
		/// </summary>
		private bool _isDragging = false;

		/// <summary>
		/// Arms dragging. It is set when a press lands on the text or on a corner, and cleared by
		/// ExitQueue.
		/// </summary>
		private bool _needAdjustEditor = false;

		/// <summary>
		/// Chart the open editor belongs to, and its resolved controller. OpenEditor fills them
		/// only while _chart is null, and OnEditorClosed clears _chart so that the next open
		/// resolves them again.
		/// </summary>
		private PathProvider _chart = null;

		private BitmapEventArgs _args = null;

		/// <summary>
		/// Chart area bounds, set by UpdateChartArea; AdjustEditor keeps the editor inside them.
		/// </summary>
		private Point _areaTopLeft;

		private Point _areaBottomRight;

		/// <summary>
		/// True when no edit session is running. The editor handlers and mouse overrides act only
		/// when it is false, and QuoteSymbol draws the bitmap only when it is true.
		/// </summary>
		private bool _isCreateFinish = true;

		/// <summary>
		/// Cleared by HideEditor and set by ShowEditor; ExitQueue reactivates the editor only when
		/// it is set.
		/// </summary>
		private bool _continueDrawText = true;

		/// <summary>
		/// Marks the cached Bitmap as stale; QuoteSymbol re-renders it and clears this flag.
		/// </summary>
		private bool _isModify = true;

		/// <summary>
		/// Zero offset passed to DrawImageAt, so the image is placed at Points[0] itself.
		/// </summary>
		private readonly Point _textOffset = new Point(0, 0);

		private readonly TextProperties _textProperties = new TextProperties();

		/// <summary>
		/// Clip value passed to DomainStream.FreeDatabase when a drag ends, replacing the clip set
		/// at drag start.
		/// </summary>
		private readonly System.Drawing.Rectangle _defaultClip = PaneProvider.FreeDatabase();

		/// <summary>
		/// Cached rendering of the text. RenderTextBitmap builds it and QuoteSymbol reuses it until
		/// _isModify is set.
		/// </summary>
		private System.Drawing.Bitmap Bitmap
		{
			get;
			set;
		}

		/// <summary>
		/// Always false, so the base class does not draw point marks for this tool.
		/// </summary>
		protected override bool IsDrawPointMarks
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Reopens the editor after HideEditor. It sets _continueDrawText so later mouse releases
		/// keep reactivating the editor, passes false with the text box to EditorEditor (the same
		/// call through which OpenEditor passes its read-only flag), then activates the editor.
		/// </summary>
		private void ShowEditor()
		{
			this._continueDrawText = true;
			EditorEditor.FreeDatabase(this._textBox, false);
			PluginQueue.FreeDatabase(this._textEditor, true);
			this.ActivateEditor();
		}

		/// <summary>
		/// Does nothing until both the window and the text box exist. It sets the background from
		/// GetEditorBackground, then queues FocusEditor at DispatcherPriority.Input, so focusing
		/// runs after pending input work and not inside the current handler.
		/// </summary>
		private void ActivateEditor()
		{
			if (this._textEditor == null || this._textBox == null)
			{
				return;
			}
			TextFileEditor.FreeDatabase(this._textBox, this.GetEditorBackground());
			PluginQueue.FreeDatabase(this._textEditor, true);
			ViewTable.FreeDatabase(this._textEditor, true);
			OptionsCollection.FreeDatabase(VectorConverter.FreeDatabase(), DispatcherPriority.Input, new Action(this.FocusEditor));
		}

		/// <summary>
		/// Stores p2 minus p1 on each axis. Example: anchor (100, 50) and press at (110, 62) give
		/// deltas 10 and 12; a later move to (130, 80) in EditSymbol then puts the anchor at (120,
		/// 68), keeping the same grip point.
		/// </summary>
		private void SetDragOffset(Point p1, Point p2)
		{
			this._deltaX = PathManager.FreeDatabase(ref p2) - PathManager.FreeDatabase(ref p1);
			this._deltaY = MemoryEditor.FreeDatabase(ref p2) - MemoryEditor.FreeDatabase(ref p1);
		}

		/// <summary>
		/// Clears _continueDrawText and gives the text box the brush made from the 0,0,0,0 color,
		/// the same background CreateTextBox starts with.
		/// </summary>
		private void HideEditor()
		{
			this._continueDrawText = false;
			PluginQueue.FreeDatabase(this._textEditor, false);
			TextFileEditor.FreeDatabase(this._textBox, MethodCollection.FreeDatabase(StreamCollection.FreeDatabase(0, 0, 0, 0)));
		}

		/// <summary>
		/// Builds a non-subscribing editor at Points[0] in the style color, takes out its text box
		/// and nulls _textBox and _textEditor, so this temporary pair never acts as the live
		/// editor. The measured text size sets a 96 dpi RenderTargetBitmap. A rectangle filled and
		/// outlined with a VisualBrush of the text box is drawn into a DrawingVisual, rendered into
		/// the bitmap and converted with ToBitmap.
		/// </summary>
		private System.Drawing.Bitmap RenderTextBitmap(IChartDrawingSurface renderer)
		{
			this.CreateEditor(this.Points[0], false);
			TreeNodeQueue.FreeDatabase(this._textBox, true);
			ConditionProvider.FreeDatabase(this._textBox, MethodCollection.FreeDatabase(renderer.QuoteComponent(this._textProperties.Style.Color)));
			// 2147483647 is int.MaxValue, passed as a double to both calls.
			DatabaseConverter.FreeDatabase(this._textEditor, 2147483647d);
			ToolboxQueue.FreeDatabase(this._textEditor, 2147483647d);
			ConnectionAttribute.FreeDatabase(this._textEditor);
			DriveManager.FreeDatabase(this._textEditor);
			UIElement uie = this._textBox;
			this._textBox = null;
			this._textEditor = null;
			// Two size reads, one per dimension. Width and height are truncated to int for the
			// bitmap, so a width of 120.7 gives 120 pixels.
			System.Windows.Size textSize = NodeType.SortProcess(uie);
			double height = ToolboxStack.FreeDatabase(ref textSize);
			textSize = NodeType.SortProcess(uie);
			double width = ActivatorStream.FreeDatabase(ref textSize);
			RenderTargetBitmap rtb = BuilderEditor.FreeDatabase((int)width, (int)height, 96d, 96d, GroupEventArgs.FreeDatabase());
			VisualBrush brush = PageStream.FreeDatabase(uie);
			DrawingVisual dv = ToolbarTable.FreeDatabase();
			DrawingContext dc = PcitureQueue.FreeDatabase(dv);
			try
			{
				PackageEventArgs.FreeDatabase(dc, DialogSet.FreeDatabase(1d, 1d));
				Pen pen = ServerStack.FreeDatabase(brush, 2d);
				ProcessInvoker.FreeDatabase(dc, brush, pen, new System.Windows.Rect(new Point(0, 0), new Point(width, height)));
			}
			finally
			{
				// The context is passed to DialogSerializer.FreeDatabase in finally, so this runs
				// even when drawing throws, and before the visual is rendered into rtb.
				if (dc != null)
				{
					DialogSerializer.FreeDatabase(dc);
				}
			}
			MenuItemList.FreeDatabase(rtb, dv);
			return Text.ToBitmap(rtb);
		}

		/// <summary>
		/// Both branches make the same base call, so the result does not depend on Selected.
		/// </summary>
		private void RefreshSelection()
		{
			if (!this.Selected)
			{
				base.BatchBuildBuilder();
				return;
			}
			base.BatchBuildBuilder();
		}

		/// <summary>
		/// Commits the edit. Text is cleared first, then set from the box only when the
		/// DeviceSerializer check on the box text fails and either the PartitionHelper comparison
		/// or _styleChanged holds; in that case QuotePage runs and _styleChanged is reset. The
		/// method ends by removing the handlers added in SubscribeEvents.
		/// </summary>
		private void ApplyEditedText()
		{
			this._textProperties.Text = string.Empty;
			if (!DeviceSerializer.FreeDatabase(DriveEditor.FreeDatabase(this._textBox)))
			{
				if (PartitionHelper.FreeDatabase(DriveEditor.FreeDatabase(this._textBox), this._textProperties.Text) || this._styleChanged)
				{
					this._textProperties.Text = DriveEditor.FreeDatabase(this._textBox);
					this.QuotePage();
					this._styleChanged = false;
				}
			}
			if (this.Selected)
			{
				base.BatchBuildBuilder();
			}
			this.UnsubscribeEvents();
		}

		/// <summary>
		/// Runs before a subscribing CreateEditor opens a new editor. Every window named
		/// DefaultDrawTextEditor is passed to DriveManager.FreeDatabase. For each match, this tool
		/// sets _isCreateFinish and removes its own main-window, property and chart handlers.
		/// </summary>
		private void CloseOpenEditors()
		{
			foreach (Window wnd in StoreService.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase())))
			{
				// Open editor windows are matched by the shared name in DefaultDrawTextEditor, so
				// this closes the editors of every Text tool, not only this one's.
				if (ConnectionList.FreeDatabase(AspectLayout.FreeDatabase(wnd), Text.DefaultDrawTextEditor))
				{
					DriveManager.FreeDatabase(wnd);
					this._isCreateFinish = true;
					this.UnsubscribeEvents();
					this.UnsubscribeChartEvents();
				}
			}
		}

		/// <summary>
		/// Builds a new window and text box only when no session is running or no window exists;
		/// otherwise the current editor is kept. CloseOpenEditors sets _isCreateFinish when it
		/// finds an open editor window, so a new editor is then built. needSubscribe is false only
		/// from RenderTextBitmap, which skips CloseOpenEditors, the window and text box handlers,
		/// and SubscribeEvents.
		/// </summary>
		private void CreateEditor(Point p, bool needSubscribe = true)
		{
			if (needSubscribe)
			{
				this.CloseOpenEditors();
			}
			if (this._isCreateFinish || this._textEditor == null)
			{
				Window w = OutlineEditor.FreeDatabase();
				FunctionAttribute.FreeDatabase(w, WindowStyle.None);
				ActivatorService.FreeDatabase(w, false);
				ImageDictionary.FreeDatabase(w, ResizeMode.NoResize);
				PluginQueue.FreeDatabase(w, true);
				ViewTable.FreeDatabase(w, true);
				ActionFactory.FreeDatabase(w, DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()));
				SymbolToken.FreeDatabase(w, true);
				TextFileScope.FreeDatabase(w, MethodCollection.FreeDatabase(DriveLayout.FreeDatabase()));
				DatabaseConverter.FreeDatabase(w, PathManager.FreeDatabase(ref p));
				ToolboxQueue.FreeDatabase(w, MemoryEditor.FreeDatabase(ref p));
				AspectContext.FreeDatabase(w, Text.DefaultDrawTextEditor);
				WindowLoader.FreeDatabase(w, this.CreateTextBox(needSubscribe));
				ConditionStack.FreeDatabase(w, false);
				ActionResolver.FreeDatabase(w, SizeToContent.WidthAndHeight);
				this._textEditor = w;
				if (needSubscribe)
				{
					ActivatorManager.FreeDatabase(this._textEditor, new CancelEventHandler(this.OnEditorClosing));
					ProcessSerializer.FreeDatabase(this._textEditor, new EventHandler(this.OnEditorClosed));
					StubService.FreeDatabase(this._textEditor, new MouseButtonEventHandler(this.OnEditorMouseDown));
					DiskEditor.FreeDatabase(this._textEditor, new MouseButtonEventHandler(this.OnEditorMouseUp));
					this.SubscribeEvents();
				}
				// Measured after the text box has its text and font. Both window dimensions are
				// set from this size, and _editorSize keeps it for hit tests.
				this._editorSize = this.MeasureTextBox();
				WindowStream.FreeDatabase(this._textEditor, AddinSite.FreeDatabase(ActivatorStream.FreeDatabase(ref this._editorSize)));
				PageFactory.FreeDatabase(this._textEditor, AddinSite.FreeDatabase(ToolboxStack.FreeDatabase(ref this._editorSize)));
				this.UpdateChartArea(this._chart);
			}
		}

		/// <summary>
		/// Applies text, font family, italic and bold, the color mapped through GetStyleColor, the
		/// size from GetFontSize (which may raise FontSize to 6), a style looked up through
		/// ActionQueue, and the 0,0,0,0 background. The box is stored in _textBox first.
		/// Text-change and key handlers are attached only when needSubscribe is true.
		/// </summary>
		private TextBox CreateTextBox(bool needSubscribe = true)
		{
			TextBox textBox = AssistantHelper.FreeDatabase();
			ResourceScope.FreeDatabase(textBox, this._textProperties.Text);
			CommandInfo.FreeDatabase(textBox, EditorInfo.FreeDatabase(this._textProperties.FontFamily));
			ToolbarEventArgs.FreeDatabase(textBox, this._textProperties.IsItalic ? SelectionScope.FreeDatabase() : DeviceConverter.FreeDatabase());
			OptionsType.FreeDatabase(textBox, this._textProperties.IsBold ? DatabaseFactory.FreeDatabase() : StubSettings.FreeDatabase());
			ConditionProvider.FreeDatabase(textBox, MethodCollection.FreeDatabase(this.GetStyleColor(this._textProperties.Style.Color)));
			TextFileScope.FreeDatabase(textBox, MethodCollection.FreeDatabase(DriveLayout.FreeDatabase()));
			OptionsTable.FreeDatabase(textBox, (System.Windows.Style)ActionQueue.FreeDatabase(NodeEventArgs.FreeDatabase(), OutlineService.FreeDatabase(34458)));
			PackageList.FreeDatabase(textBox, 5d);
			AspectQueue.FreeDatabase(textBox, 10d);
			PaneConverter.FreeDatabase(textBox, Text.DefaultDrawLineWidth);
			GroupFactory.FreeDatabase(textBox, true);
			ActionCollection.FreeDatabase(textBox, this.GetFontSize());
			TextFileEditor.FreeDatabase(textBox, MethodCollection.FreeDatabase(StreamCollection.FreeDatabase(0, 0, 0, 0)));
			AssistantEditor.FreeDatabase(textBox, false);
			this._textBox = textBox;
			if (needSubscribe)
			{
				PackageInfo.FreeDatabase(this._textBox, new TextChangedEventHandler(this.OnTextChanged));
				DirectoryToken.FreeDatabase(this._textBox, new KeyEventHandler(this.OnTextBoxKeyDown));
			}
			return this._textBox;
		}

		/// <summary>
		/// Opens an editor at the DPI-transformed _drawPoint. readOnly is passed to the text box,
		/// and only an editable box gets the two extra calls. AdjustEditor then fits the editor
		/// into the chart area and chart events are subscribed; any exception from the final window
		/// call is caught and ignored. _isCreateFinish is cleared last, so handlers that check it
		/// stay inactive while the editor is being built.
		/// </summary>
		private void OpenEditor(PathProvider chart, bool readOnly)
		{
			if (this._chart == null)
			{
				this._chart = chart;
				this._args = BaseTool.ResolveChartController(this._chart);
			}
			this.CreateEditor(CommonHelper.TransformPointRegardlessOfDpi(this._drawPoint), true);
			EditorEditor.FreeDatabase(this._textBox, readOnly);
			if (!readOnly)
			{
				ToolboxService.FreeDatabase(this._textBox);
				MenuList.FreeDatabase(this._textBox);
			}
			this.AdjustEditor();
			this.SubscribeChartEvents();
			try
			{
				ConnectionAttribute.FreeDatabase(this._textEditor);
			}
			catch (Exception)
			{
			}
			this._isCreateFinish = false;
		}

		/// <summary>
		/// Defaults for a new tool only: the color from StreamCollection(255, 255, 255, 255), a
		/// looked-up font family, size 10 and empty text.
		/// </summary>
		private void InitTextProperties()
		{
			this._textProperties.Style = new LineStyle
			{
				Color = StreamCollection.FreeDatabase(255, 255, 255, 255)
			};
			this._textProperties.FontFamily = OutlineService.FreeDatabase(10806);
			this._textProperties.FontSize = 10;
			this._textProperties.Text = string.Empty;
		}

		/// <summary>
		/// With a text box, returns gray 27,27,27 when ThemeManager reports the Dark scheme and
		/// 245,245,245 otherwise. Without a text box, it returns the brush made from 0,0,0,0.
		/// </summary>
		private Brush GetEditorBackground()
		{
			if (this._textBox != null)
			{
				if (ThemeManager.CurrentColorScheme == ThemeManager.ColorSchemeName.Dark)
				{
					return MethodCollection.FreeDatabase(BitmapSite.FreeDatabase(27, 27, 27));
				}
				return MethodCollection.FreeDatabase(BitmapSite.FreeDatabase(245, 245, 245));
			}
			return MethodCollection.FreeDatabase(StreamCollection.FreeDatabase(0, 0, 0, 0));
		}

		/// <summary>
		/// Leaves the bounds unchanged when chart is null or is neither of the two handled types.
		/// For a BitmapEventArgs chart, it maps two corners of the render control's BodyRect
		/// through ReduceDisk. For a ChartRenderBlock, it converts the BlockBounds corners through
		/// PageStack with the chart control. args is resolved before the type checks, so both
		/// branches can use it.
		/// </summary>
		private void UpdateChartArea(PathProvider chart)
		{
			if (chart == null)
			{
				return;
			}
			BitmapEventArgs args = BaseTool.ResolveChartController(chart);
			if (chart is BitmapEventArgs)
			{
				System.Windows.Rect bodyRect = ((ChartRenderControl)args.Control.ChartControl).BodyRect;
				this._areaTopLeft = this.ReduceDisk(chart, SolutionStack.FreeDatabase(ref bodyRect), true);
				bodyRect = ((ChartRenderControl)args.Control.ChartControl).BodyRect;
				this._areaBottomRight = this.ReduceDisk(chart, StreamDictionary.FreeDatabase(ref bodyRect), true);
			}
			ChartRenderBlock frm = chart as ChartRenderBlock;
			if (frm != null)
			{
				System.Drawing.Rectangle clientRect = frm.BlockBounds;
				System.Drawing.Point topLeft = PageStack.FreeDatabase(args.Control.ChartControl, new System.Drawing.Point(ResourceTable.FreeDatabase(ref clientRect), SymbolFactory.FreeDatabase(ref clientRect)));
				this._areaTopLeft = new Point(PcitureContext.FreeDatabase(ref topLeft), ResourceQueue.FreeDatabase(ref topLeft));
				clientRect = frm.BlockBounds;
				System.Drawing.Point bottomRight = PageStack.FreeDatabase(args.Control.ChartControl, new System.Drawing.Point(FileEditor.FreeDatabase(ref clientRect), CommandConverter.FreeDatabase(ref clientRect)));
				this._areaBottomRight = new Point(PcitureContext.FreeDatabase(ref bottomRight), ResourceQueue.FreeDatabase(ref bottomRight));
			}
		}

		/// <summary>
		/// Keeps the editor within the chart area. On each axis, if the anchor lies before the
		/// area's top-left, the window is placed at the area edge and Points[0] is rebuilt through
		/// EditAspect with the area coordinate on that axis; otherwise the window follows the
		/// transformed anchor. The comparisons use chart coordinates, while window placement uses
		/// DPI-transformed ones.
		/// </summary>
		private void AdjustEditor()
		{
			Point controlPos = CommonHelper.TransformPointRegardlessOfDpi(this._drawPoint);
			Point textStart = CommonHelper.TransformPointRegardlessOfDpi(this._areaTopLeft);
			Point textEnd = CommonHelper.TransformPointRegardlessOfDpi(this._areaBottomRight);
			if (PathManager.FreeDatabase(ref this._drawPoint) < PathManager.FreeDatabase(ref this._areaTopLeft))
			{
				ConditionDictionary.FreeDatabase(this._textBox, BuilderResolver.FreeDatabase(DriveEditor.FreeDatabase(this._textBox)));
				DatabaseConverter.FreeDatabase(this._textEditor, PathManager.FreeDatabase(ref textStart));
				this.Points[0] = this.EditAspect(this._chart, new Point(PathManager.FreeDatabase(ref this._areaTopLeft), MemoryEditor.FreeDatabase(ref this._drawPoint)), true);
			}
			else
			{
				DatabaseConverter.FreeDatabase(this._textEditor, PathManager.FreeDatabase(ref controlPos));
			}
			if (MemoryEditor.FreeDatabase(ref this._drawPoint) < MemoryEditor.FreeDatabase(ref this._areaTopLeft))
			{
				ActivatorSettings.FreeDatabase(ref this._drawPoint, MemoryEditor.FreeDatabase(ref textStart));
				ConditionDictionary.FreeDatabase(this._textBox, BuilderResolver.FreeDatabase(DriveEditor.FreeDatabase(this._textBox)));
				this.Points[0] = this.EditAspect(this._chart, new Point((PathManager.FreeDatabase(ref this._drawPoint) > PathManager.FreeDatabase(ref this._areaTopLeft)) ? PathManager.FreeDatabase(ref this._drawPoint) : PathManager.FreeDatabase(ref this._areaTopLeft), MemoryEditor.FreeDatabase(ref this._areaTopLeft)), true);
			}
			else
			{
				ToolboxQueue.FreeDatabase(this._textEditor, MemoryEditor.FreeDatabase(ref controlPos));
			}
			// Reads the window's current position into purposePos and checks its far edge against
			// the area end. Example on the axis tied to SizeToContent.Width: position 700,
			// measured size 150, area end 800 gives 850 >= 800, so sizing turns Manual and the
			// size becomes 100. With a size of 80, the sum 780 stays below 800 and the Width mode
			// is set.
			Point purposePos = default(Point);
			TreeNodeResolver.FreeDatabase(ref purposePos, FunctionCollection.FreeDatabase(this._textEditor), ProjectDictionary.FreeDatabase(this._textEditor));
			if (PathManager.FreeDatabase(ref purposePos) + ActivatorStream.FreeDatabase(ref this._editorSize) >= PathManager.FreeDatabase(ref textEnd))
			{
				ActionResolver.FreeDatabase(this._textEditor, SizeToContent.Manual);
				WindowStream.FreeDatabase(this._textEditor, PathManager.FreeDatabase(ref textEnd) - PathManager.FreeDatabase(ref purposePos));
			}
			else
			{
				ActionResolver.FreeDatabase(this._textEditor, SizeToContent.Width);
			}
			// Same check on the axis tied to Height. The Manual branch returns early; otherwise
			// the Height mode is set.
			if (MemoryEditor.FreeDatabase(ref purposePos) + ToolboxStack.FreeDatabase(ref this._editorSize) >= MemoryEditor.FreeDatabase(ref textEnd))
			{
				ActionResolver.FreeDatabase(this._textEditor, SizeToContent.Manual);
				PageFactory.FreeDatabase(this._textEditor, MemoryEditor.FreeDatabase(ref textEnd) - MemoryEditor.FreeDatabase(ref purposePos));
				return;
			}
			ActionResolver.FreeDatabase(this._textEditor, SizeToContent.Height);
		}

		/// <summary>
		/// Raises a stored FontSize below 6 to 6, changing _textProperties itself, so a size of 4
		/// becomes 6 and stays 6 on later reads. The result comes from DatabaseInfo and
		/// BuilderSite: a null value throws the exception built by QueueLayout, and any other value
		/// is cast to double.
		/// </summary>
		private double GetFontSize()
		{
			if (this._textProperties.FontSize < 6)
			{
				this._textProperties.FontSize = 6;
			}
			object notedValue = DatabaseInfo.FreeDatabase(FileDictionary.FreeDatabase(), BuilderSite.FreeDatabase(OutlineService.FreeDatabase(34495), this._textProperties.FontSize));
			if (notedValue == null)
			{
				throw QueueLayout.FreeDatabase(OutlineService.FreeDatabase(34506));
			}
			return (double)notedValue;
		}

		/// <summary>
		/// Pushes the current color, font, italic, size and bold onto the live text box. It flags
		/// the style change for ApplyEditedText and marks the bitmap stale, then remeasures and
		/// refits the editor. It does nothing when no session is running or no box exists.
		/// </summary>
		private void ApplyTextStyle()
		{
			if (this._isCreateFinish || this._textBox == null)
			{
				return;
			}
			ConditionProvider.FreeDatabase(this._textBox, MethodCollection.FreeDatabase(this.GetStyleColor(this._textProperties.Style.Color)));
			CommandInfo.FreeDatabase(this._textBox, EditorInfo.FreeDatabase(this._textProperties.FontFamily));
			ToolbarEventArgs.FreeDatabase(this._textBox, this._textProperties.IsItalic ? SelectionScope.FreeDatabase() : DeviceConverter.FreeDatabase());
			ActionCollection.FreeDatabase(this._textBox, this.GetFontSize());
			OptionsType.FreeDatabase(this._textBox, this._textProperties.IsBold ? DatabaseFactory.FreeDatabase() : StubSettings.FreeDatabase());
			this._styleChanged = true;
			this._isModify = true;
			this._editorSize = this.MeasureTextBox();
			this.AdjustEditor();
		}

		/// <summary>
		/// Measures with unbounded space, so the result is the box's desired size. It returns
		/// default(Size), 0 by 0, when there is no box.
		/// </summary>
		private System.Windows.Size MeasureTextBox()
		{
			if (this._textBox == null)
			{
				return default(System.Windows.Size);
			}
			DatabaseSite.FreeDatabase(this._textBox, new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
			return ConditionToken.FreeDatabase(this._textBox);
		}

		/// <summary>
		/// Returns the color unchanged until OpenEditor has resolved a controller; after that, it
		/// maps the color through the render control's Style indexer.
		/// </summary>
		private Color GetStyleColor(Color color)
		{
			if (this._args == null)
			{
				return color;
			}
			return ((ChartRenderControl)this._args.Control.ChartControl).Style[color];
		}

		/// <summary>
		/// Attaches main-window size, mouse-down, key-down and key-up handlers, plus the
		/// property-change handler; each one has a counterpart in UnsubscribeEvents. The -= on
		/// optionsInstance works with a new delegate instance because C# delegate equality compares
		/// target and method.
		/// </summary>
		private void SubscribeEvents()
		{
			NetworkResolver.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new SizeChangedEventHandler(this.OnMainWindowSizeChanged));
			QueueResolver.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new MouseButtonEventHandler(this.OnMainWindowMouseDown));
			DirectoryToken.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new KeyEventHandler(this.OnMainWindowKeyDown));
			FunctionFactory.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new KeyEventHandler(this.OnMainWindowKeyUp));
			this._textProperties.optionsInstance += new EventHandler<PartitionStream>(this.OnTextPropertyChanged);
		}

		private void UnsubscribeEvents()
		{
			Function.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new SizeChangedEventHandler(this.OnMainWindowSizeChanged));
			ConnectionTree.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new MouseButtonEventHandler(this.OnMainWindowMouseDown));
			ImageOptions.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new KeyEventHandler(this.OnMainWindowKeyDown));
			AddinAttribute.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase()), new KeyEventHandler(this.OnMainWindowKeyUp));
			this._textProperties.optionsInstance -= new EventHandler<PartitionStream>(this.OnTextPropertyChanged);
		}

		/// <summary>
		/// These handlers need _args, so they are attached only after OpenEditor has resolved a
		/// controller. UnsubscribeChartEvents removes each of the three.
		/// </summary>
		private void SubscribeChartEvents()
		{
			if (this._args != null)
			{
				this._args.idCache += new EventHandler(this.OnChartChanged);
				ImageLayout.FreeDatabase(this._args.Control.ChartControl, new EventHandler(this.OnChartChanged));
				OutlineStream.FreeDatabase(this._args.Control.ChartControl, new EventHandler(this.OnChartChanged));
			}
		}

		private void UnsubscribeChartEvents()
		{
			if (this._args != null)
			{
				this._args.idCache -= new EventHandler(this.OnChartChanged);
				DomainTable.FreeDatabase(this._args.Control.ChartControl, new EventHandler(this.OnChartChanged));
				MenuFactory.FreeDatabase(this._args.Control.ChartControl, new EventHandler(this.OnChartChanged));
			}
		}

		/// <summary>
		/// Encodes the image with the encoder from SolutionToken into a MemoryStream, and builds
		/// the System.Drawing.Bitmap from that stream inside the using block.
		/// </summary>
		private static System.Drawing.Bitmap ToBitmap(BitmapSource image)
		{
			System.Drawing.Bitmap bitmap;
			using (System.IO.MemoryStream stream = ResourceConverter.FreeDatabase())
			{
				BitmapEncoder encoder = SolutionToken.FreeDatabase();
				ComponentSite.FreeDatabase(DirectoryTree.FreeDatabase(encoder), RegistryEventArgs.FreeDatabase(image));
				EmulatorLayout.FreeDatabase(encoder, stream);
				bitmap = FileStream.FreeDatabase(stream);
			}
			return bitmap;
		}

		/// <summary>
		/// True when any Text item in the view model, this one included, hit-tests at p
		/// (TestOutline returns 0). False when the view model is not a DatabaseToken. ConnectStore
		/// uses it to tell a click on text from a click elsewhere.
		/// </summary>
		private static bool HitTestAnyText(PathProvider chart, Point p)
		{
			BitmapEventArgs args = BaseTool.ResolveChartController(chart);
			DatabaseToken viewModel = args.Control.ViewModel as DatabaseToken;
			if (viewModel != null)
			{
				return Enumerable.OfType<Text>(viewModel.ChartItems).Any(chartTool => chartTool.TestOutline(chart, p) == 0);
			}
			return false;
		}

		/// <summary>
		/// After the base call, copies the edited text into ChartTool.
		/// </summary>
		public override void ToggleDeployment()
		{
			base.ToggleDeployment();
			this.ChartTool.Text = this._textProperties.Text;
		}

		/// <summary>
		/// Reloads the text from ChartTool and marks the bitmap stale, so QuoteSymbol renders the
		/// restored text.
		/// </summary>
		public override void DisableActivity()
		{
			base.DisableActivity();
			this._textProperties.Text = this.ChartTool.Text;
			this._isModify = true;
		}

		protected override System.Windows.Forms.Cursor JoinCommand()
		{
			this.Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.Text);
			return this.Win32Cursor.Cursor;
		}

		/// <summary>
		/// Returns the index (0 to 3) of the first corner from GetCornerPoints whose
		/// ComponentResolver-processed differences from mousePos are both at most 5.0. Returns -1
		/// when there is no editor window or no corner qualifies. Corners are tested in order, so
		/// overlapping corners resolve to the lower index.
		/// </summary>
		protected override int SelectMenu(PathProvider chart, Point mousePos)
		{
			if (this._textEditor != null)
			{
				Point[] toolAvailable = this.GetCornerPoints(chart);
				for (int i = 0; i < toolAvailable.Length; i++)
				{
					Point t = toolAvailable[i];
					double dx = ComponentResolver.FreeDatabase(PathManager.FreeDatabase(ref mousePos) - PathManager.FreeDatabase(ref t));
					double dy = ComponentResolver.FreeDatabase(MemoryEditor.FreeDatabase(ref mousePos) - MemoryEditor.FreeDatabase(ref t));
					if (dx <= 5.0 && dy <= 5.0)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Corners built from the ReduceDisk-mapped anchor: the origin, then the origin shifted by
		/// the ActivatorStream size part, by both parts, and by the ToolboxStack part only.
		/// Example: origin (100, 50) with parts 80 and 20 gives (100, 50), (180, 50), (180, 70),
		/// (100, 70).
		/// </summary>
		private Point[] GetCornerPoints(PathProvider chart)
		{
			Point[] p = new Point[4];
			Point p2 = this.ReduceDisk(chart, this.Points[0], true);
			p[0] = p2;
			p[1] = new Point(PathManager.FreeDatabase(ref p2) + ActivatorStream.FreeDatabase(ref this._editorSize), MemoryEditor.FreeDatabase(ref p2));
			p[2] = new Point(PathManager.FreeDatabase(ref p2) + ActivatorStream.FreeDatabase(ref this._editorSize), MemoryEditor.FreeDatabase(ref p2) + ToolboxStack.FreeDatabase(ref this._editorSize));
			p[3] = new Point(PathManager.FreeDatabase(ref p2), MemoryEditor.FreeDatabase(ref p2) + ToolboxStack.FreeDatabase(ref this._editorSize));
			return p;
		}

		public override void ViewPath()
		{
		}

		/// <summary>
		/// Returns 0 when UpdateTextFile accepts the chart's section and the mouse lies inside the
		/// box that starts at Points[0] and spans _editorSize, bounds included; otherwise returns
		/// -1. Both points pass through ReduceDisk and the DPI transform. Example: with anchor
		/// (100, 50) and size 80 by 20, (180, 70) hits and (181, 70) misses.
		/// </summary>
		protected override int TestOutline(PathProvider chart, Point mousePos)
		{
			if (this.UpdateTextFile(chart.SectionId))
			{
				Point pTrans = CommonHelper.TransformPointRegardlessOfDpi(this.ReduceDisk(chart, mousePos, base.IsAbsolutePositioning));
				Point ptTrans = CommonHelper.TransformPointRegardlessOfDpi(this.ReduceDisk(chart, this.Points[0], base.IsAbsolutePositioning));
				if (PathManager.FreeDatabase(ref pTrans) >= PathManager.FreeDatabase(ref ptTrans))
				{
					if (PathManager.FreeDatabase(ref pTrans) <= PathManager.FreeDatabase(ref ptTrans) + ActivatorStream.FreeDatabase(ref this._editorSize))
					{
						if (MemoryEditor.FreeDatabase(ref pTrans) >= MemoryEditor.FreeDatabase(ref ptTrans))
						{
							if (MemoryEditor.FreeDatabase(ref pTrans) <= MemoryEditor.FreeDatabase(ref ptTrans) + ToolboxStack.FreeDatabase(ref this._editorSize))
							{
								return 0;
							}
						}
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// On the first left press of an uncreated tool, refreshes the bounds, stores the anchor,
		/// opens an editable editor, listens to property changes and returns true. A press on the
		/// text of a selected tool during a session arms dragging and clips the cursor to the chart
		/// body. During a session, a press outside every Text item sends the editor to
		/// DriveManager.FreeDatabase and returns true. Other presses go to the base class.
		/// </summary>
		protected override bool ConnectStore(PathProvider chart, ChartMouseEvent screenReference)
		{
			if (!this.Created && screenReference.ConnectBookmark == EventMouseButton.Left)
			{
				this.UpdateChartArea(chart);
				this._drawPoint = this.ReduceDisk(chart, screenReference.ShowResource, base.IsAbsolutePositioning);
				if (base.PointsCount == 0)
				{
					this.Points[base.PointsCount++] = screenReference.ShowResource;
					this.OpenEditor(chart, false);
					((TrendLineProperties)this.Properties).versionList += new EventHandler<TrendLineProperties>(this.TestWindow);
					this.TestToolbox(EventArgs.Empty);
					return true;
				}
			}
			if (this.Created)
			{
				if (this.Selected && !this._isCreateFinish && this.TestOutline(chart, screenReference.ShowResource) >= 0)
				{
					this.SetDragOffset(this.Points[0], screenReference.ShowResource);
					this._needAdjustEditor = true;
					if (chart is BitmapEventArgs && this._args != null)
					{
						DomainStream.FreeDatabase(BaseTool.GetCursorClipRectangle(this._args.Control.ChartControl, ((ChartRenderControl)this._args.Control.ChartControl).BodyRectangle));
					}
				}
			}
			if (base.PointsCount >= 1 && !this._isCreateFinish && !Text.HitTestAnyText(chart, screenReference.ShowResource))
			{
				DriveManager.FreeDatabase(this._textEditor);
				return true;
			}
			return base.ConnectStore(chart, screenReference);
		}

		/// <summary>
		/// Acts only during a session with one anchor. A right button stops dragging, and a pending
		/// modification reapplies the color. A left button with dragging armed moves Points[0] by
		/// the stored offset, recomputes _drawPoint and refits the editor.
		/// </summary>
		protected override bool EditSymbol(PathProvider chart, ChartMouseEvent screenReference)
		{
			if (base.PointsCount == 1 && !this._isCreateFinish)
			{
				if (screenReference.ConnectBookmark == EventMouseButton.Right)
				{
					this._isDragging = false;
				}
				if (this._textBox != null && this._isModify)
				{
					ConditionProvider.FreeDatabase(this._textBox, MethodCollection.FreeDatabase(this.GetStyleColor(this._textProperties.Style.Color)));
				}
				if (screenReference.ConnectBookmark == EventMouseButton.Left && this._needAdjustEditor)
				{
					this._isDragging = true;
					Point mousePos = screenReference.ShowResource;
					RegistryScope.FreeDatabase(ref this.Points[0], PathManager.FreeDatabase(ref mousePos) - this._deltaX);
					ActivatorSettings.FreeDatabase(ref this.Points[0], MemoryEditor.FreeDatabase(ref mousePos) - this._deltaY);
					this._drawPoint = this.ReduceDisk(chart, this.Points[0], base.IsAbsolutePositioning);
					this.AdjustEditor();
					this.TestToolbox(EventArgs.Empty);
					return true;
				}
			}
			return base.EditSymbol(chart, screenReference);
		}

		/// <summary>
		/// Always restores the default clip and clears both drag flags, even when the call falls
		/// through to the base class. During a session, it switches the status to Selecting and
		/// reactivates the editor unless HideEditor has run since the last ShowEditor.
		/// </summary>
		protected override bool ExitQueue(PathProvider chart, ChartMouseEvent screenReference)
		{
			DomainStream.FreeDatabase(this._defaultClip);
			this._isDragging = false;
			this._needAdjustEditor = false;
			if (base.PointsCount == 1 && !this._isCreateFinish)
			{
				this.ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Selecting));
				this.TestToolbox(EventArgs.Empty);
				if (this._textEditor != null && this._continueDrawText)
				{
					this.ActivateEditor();
				}
				return true;
			}
			return base.ExitQueue(chart, screenReference);
		}

		/// <summary>
		/// A press inside a created tool's box returns true. When no session is running, the editor
		/// is opened read-only and HideEditor runs right after. If a controller exists, its chart
		/// control is passed to two calls, and then the selection is refreshed.
		/// </summary>
		protected override bool RemoveActivity(PathProvider chart, ChartMouseEvent screenReference)
		{
			if (this.Created && this.TestOutline(chart, screenReference.ShowResource) == 0)
			{
				this._drawPoint = this.ReduceDisk(chart, this.Points[0], base.IsAbsolutePositioning);
				if (this._isCreateFinish)
				{
					this.OpenEditor(chart, true);
					this.HideEditor();
					if (this._args != null)
					{
						LineSerializer.FreeDatabase(this._args.Control.ChartControl);
						EditorScope.FreeDatabase(this._args.Control.ChartControl);
					}
					this.RefreshSelection();
				}
				return true;
			}
			return base.RemoveActivity(chart, screenReference);
		}

		/// <summary>
		/// Skipped without a text box or during a drag. Otherwise it copies the box text into Text,
		/// remeasures and refits. During a session: with modifiers exactly Control, Return inserts
		/// the IconQueue string at the caret and moves the caret to its old index plus one. Return
		/// alone sends the editor to DriveManager.FreeDatabase and reports Finished. Delete only
		/// raises TestToolbox. These three cases return true.
		/// </summary>
		protected override bool ViewEditor(PathProvider chart, ChartKeyEvent key)
		{
			if (this._textBox != null && !this._isDragging)
			{
				this._textProperties.Text = DriveEditor.FreeDatabase(this._textBox);
				MenuList.FreeDatabase(this._textBox);
				this._isModify = true;
				this._editorSize = this.MeasureTextBox();
				this.AdjustEditor();
				if (!this._isCreateFinish && key.FreeDatabase == Key.Return)
				{
					if (AspectDictionary.FreeDatabase() == ModifierKeys.Control)
					{
						int caretIndex = MenuItemProvider.FreeDatabase(this._textBox);
						ResourceScope.FreeDatabase(this._textBox, ActionType.FreeDatabase(DriveEditor.FreeDatabase(this._textBox), MenuItemProvider.FreeDatabase(this._textBox), IconQueue.FreeDatabase()));
						ConditionDictionary.FreeDatabase(this._textBox, caretIndex + 1);
						this.AdjustEditor();
						this.TestToolbox(EventArgs.Empty);
					}
					else
					{
						DriveManager.FreeDatabase(this._textEditor);
						this.ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Finished));
					}
					return true;
				}
				if (!this._isCreateFinish && key.FreeDatabase == Key.Delete)
				{
					this.TestToolbox(EventArgs.Empty);
					return true;
				}
			}
			return base.ViewEditor(chart, key);
		}

		/// <summary>
		/// The name checks are independent ifs, and the style is reapplied after any non-null name,
		/// even one that matches none.
		/// </summary>
		private void OnTextPropertyChanged(object sender, PartitionStream e)
		{
			if (e.PropertyName == null)
			{
				return;
			}
			if (ConnectionList.FreeDatabase(e.PropertyName, OutlineService.FreeDatabase(3206)))
			{
				this._textProperties.FontFamily = (string)e.PropertyValue;
			}
			if (ConnectionList.FreeDatabase(e.PropertyName, OutlineService.FreeDatabase(3227)))
			{
				this._textProperties.FontSize = ConfigToken.FreeDatabase(e.PropertyValue);
			}
			if (ConnectionList.FreeDatabase(e.PropertyName, OutlineService.FreeDatabase(3300)))
			{
				this._textProperties.IsItalic = (bool)e.PropertyValue;
			}
			if (ConnectionList.FreeDatabase(e.PropertyName, OutlineService.FreeDatabase(3244)))
			{
				this._textProperties.IsBold = (bool)e.PropertyValue;
			}
			if (ConnectionList.FreeDatabase(e.PropertyName, OutlineService.FreeDatabase(193)))
			{
				this._textProperties.Style.Color = (Color)e.PropertyValue;
			}
			this.ApplyTextStyle();
		}

		/// <summary>
		/// Restyles and refits the editor while typing; ignored when no chart is attached.
		/// </summary>
		private void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (this._chart == null)
			{
				return;
			}
			this.ApplyTextStyle();
		}

		/// <summary>
		/// Forwards text box key presses through ChangeServer with the attached chart.
		/// </summary>
		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (this._chart == null)
			{
				return;
			}
			this.ChangeServer(this._chart, new ChartKeyEvent(DeviceToken.FreeDatabase(e)));
		}

		/// <summary>
		/// With no delete pending, commits the text and detaches the chart handlers. With a delete
		/// pending, it only resets PointsCount.
		/// </summary>
		private void OnEditorClosing(object sender, CancelEventArgs e)
		{
			TreeNodeQueue.FreeDatabase(this._textEditor, TemplateSerializer.FreeDatabase());
			if (!this._needDeleted)
			{
				this.ApplyEditedText();
				this.UnsubscribeChartEvents();
				return;
			}
			base.PointsCount = 0;
		}

		/// <summary>
		/// Marks the session finished only when a controller was resolved, and clears _chart so
		/// that the next OpenEditor resolves the chart again. _textBox is always cleared.
		/// </summary>
		private void OnEditorClosed(object sender, EventArgs e)
		{
			if (this._args != null)
			{
				this._isCreateFinish = true;
				EditorScope.FreeDatabase(this._args.Control.ChartControl);
				this._chart = null;
			}
			this._textBox = null;
		}

		/// <summary>
		/// Converts the cursor position into a Point. On a corner (SelectMenu &gt;= 0), clips the
		/// cursor to the chart body or to the block bounds, arms dragging and records the grip
		/// offset from the EditAspect-mapped position. A press elsewhere shows the editor again
		/// when the tool is selected.
		/// </summary>
		private void OnEditorMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (this._chart == null)
			{
				return;
			}
			Point op = default(Point);
			System.Drawing.Point cursorPos = NodeInvoker.FreeDatabase();
			TreeNodeResolver.FreeDatabase(ref op, PcitureContext.FreeDatabase(ref cursorPos), ResourceQueue.FreeDatabase(ref cursorPos));
			int state = this.SelectMenu(this._chart, op);
			if (state >= 0)
			{
				if (this._chart is BitmapEventArgs && this._args != null)
				{
					DomainStream.FreeDatabase(BaseTool.GetCursorClipRectangle(this._args.Control.ChartControl, ((ChartRenderControl)this._args.Control.ChartControl).BodyRectangle));
				}
				else
				{
					ChartRenderBlock frm;
					if ((frm = (this._chart as ChartRenderBlock)) != null)
					{
						DomainStream.FreeDatabase(BaseTool.GetCursorClipRectangle(frm.OwnerControl, frm.BlockBounds));
					}
				}
				this._needAdjustEditor = true;
				Point deployState = this.EditAspect(this._chart, op, base.IsAbsolutePositioning);
				this.SetDragOffset(this.Points[0], deployState);
				return;
			}
			if (this.Selected)
			{
				this.ShowEditor();
			}
		}

		/// <summary>
		/// Restores the default clip and stops dragging when the button is released over the
		/// editor.
		/// </summary>
		private void OnEditorMouseUp(object sender, MouseButtonEventArgs e)
		{
			DomainStream.FreeDatabase(this._defaultClip);
			this._isDragging = false;
		}

		/// <summary>
		/// Any of the three chart events during a session sends the editor to
		/// DriveManager.FreeDatabase, the same as a press outside the text.
		/// </summary>
		private void OnChartChanged(object sender, EventArgs e)
		{
			if (!this._isCreateFinish && this._textEditor != null)
			{
				DriveManager.FreeDatabase(this._textEditor);
			}
		}

		/// <summary>
		/// Acts only while a session is running and only when the reported button state is Pressed.
		/// </summary>
		private void OnMainWindowMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (this._isCreateFinish)
			{
				return;
			}
			if (this._textEditor != null && BookmarkEditor.FreeDatabase(e) == MouseButtonState.Pressed)
			{
				DriveManager.FreeDatabase(this._textEditor);
			}
		}

		private void OnMainWindowSizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (this._isCreateFinish)
			{
				return;
			}
			if (this._textEditor != null)
			{
				DriveManager.FreeDatabase(this._textEditor);
			}
		}

		/// <summary>
		/// On key down, Delete flags the delete for OnEditorClosing and sends the editor to
		/// DriveManager.FreeDatabase; the base call runs first when the tool is not selected.
		/// </summary>
		private void OnMainWindowKeyDown(object sender, KeyEventArgs e)
		{
			if (this._isDragging)
			{
				return;
			}
			if (DeviceToken.FreeDatabase(e) == Key.Delete && !this._isCreateFinish && this._textEditor != null)
			{
				if (!this.Selected)
				{
					base.BatchBuildBuilder();
				}
				this._needDeleted = true;
				DriveManager.FreeDatabase(this._textEditor);
			}
		}

		/// <summary>
		/// On key up, Delete resets the tool to uncreated with no points if the session is still
		/// marked as running, and Enter or Return is forwarded through ChangeServer. Both are
		/// skipped during a drag.
		/// </summary>
		private void OnMainWindowKeyUp(object sender, KeyEventArgs e)
		{
			if (this._isDragging)
			{
				return;
			}
			if (DeviceToken.FreeDatabase(e) == Key.Delete)
			{
				if (!this._isCreateFinish && this._textEditor != null)
				{
					base.PointsCount = 0;
					this._isCreateFinish = true;
					this.Created = false;
					if (this.Selected)
					{
						base.BatchBuildBuilder();
					}
				}
			}
			if (DeviceToken.FreeDatabase(e) == Key.Enter || DeviceToken.FreeDatabase(e) == Key.Return)
			{
				if (!this._isCreateFinish && this._textEditor != null)
				{
					this.ChangeServer(this._chart, new ChartKeyEvent(DeviceToken.FreeDatabase(e)));
				}
			}
		}

		/// <summary>
		/// Draws only after the session is finished and there is exactly one anchor. Text that
		/// DeviceSerializer flags is not drawn. Otherwise the cached bitmap is rebuilt only when
		/// _isModify is set, then drawn at Points[0].
		/// </summary>
		protected override void QuoteSymbol(System.Windows.Rect previousServerRect, System.Windows.Rect serverRect, IChartDrawingSurface renderer)
		{
			if (base.PointsCount != 1 || !this._isCreateFinish)
			{
				return;
			}
			renderer.SetDrawingTools(this._textProperties.Style, true);
			if (!DeviceSerializer.FreeDatabase(this._textProperties.Text))
			{
				if (this._isModify)
				{
					this.Bitmap = this.RenderTextBitmap(renderer);
					this._isModify = false;
				}
				renderer.DrawImageAt(new PointSegment(this.Points[0], this._textOffset), this.Bitmap, base.IsAbsolutePositioning);
			}
		}

		/// <summary>
		/// Queued by ActivateEditor; it returns early if the editor window has been released before
		/// the dispatcher runs it.
		/// </summary>
		private void FocusEditor()
		{
			if (this._textEditor == null)
			{
				return;
			}
			MenuList.FreeDatabase(this._textEditor);
			ToolboxService.FreeDatabase(this._textEditor);
		}
	}
}
