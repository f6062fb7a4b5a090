namespace Client.Chart {
	// Proxy holders that the chart code calls but that the given holder files (Client.Chart.cs,
	// Client.ChartActions.Editor.cs, GarsaVik.Client.Chart.cs) lack; same shape as those, each with
	// the one call it stands for.
	internal sealed class ActionCollection {
		internal static readonly ActionCollection Instance;
		internal static void FreeDatabase(System.Windows.Controls.Control versionList, double previousOutput)
		{
			versionList.FontSize = previousOutput;
		}
	}
	internal sealed class ActionFactory {
		internal static readonly ActionFactory Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.Window previousOutput)
		{
			versionList.Owner = previousOutput;
		}
	}
	internal sealed class ActionLayout {
		internal static readonly ActionLayout Instance;
		internal static System.TimeSpan FreeDatabase(double versionList)
		{
			return System.TimeSpan.FromMinutes(versionList);
		}
	}
	internal sealed class ActionQueue {
		internal static readonly ActionQueue Instance;
		internal static object FreeDatabase(System.Windows.Application versionList, object previousOutput)
		{
			return versionList.FindResource(previousOutput);
		}
	}
	internal sealed class ActionResolver {
		internal static readonly ActionResolver Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.SizeToContent previousOutput)
		{
			versionList.SizeToContent = previousOutput;
		}
	}
	internal sealed class ActionSettings {
		internal static readonly ActionSettings Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, string previousOutput, System.Drawing.Font logDisposed, System.Drawing.Brush childLog, float rootCaption, float lockToken)
		{
			versionList.DrawString(previousOutput, logDisposed, childLog, rootCaption, lockToken);
		}
	}
	internal sealed class ActionType {
		internal static readonly ActionType Instance;
		internal static string FreeDatabase(string versionList, int previousOutput, string logDisposed)
		{
			return versionList.Insert(previousOutput, logDisposed);
		}
	}
	internal sealed class ActivatorAttribute {
		internal static readonly ActivatorAttribute Instance;
		internal static byte FreeDatabase(ref System.Windows.Media.Color versionList)
		{
			return versionList.B;
		}
	}
	internal sealed class ActivatorFactory {
		internal static readonly ActivatorFactory Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Brush previousOutput, System.Drawing.Point[] logDisposed)
		{
			versionList.FillPolygon(previousOutput, logDisposed);
		}
	}
	internal sealed class ActivatorManager {
		internal static readonly ActivatorManager Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, System.ComponentModel.CancelEventHandler previousOutput)
		{
			versionList.Closing += previousOutput;
		}
	}
	internal sealed class ActivatorService {
		internal static readonly ActivatorService Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, bool previousOutput)
		{
			versionList.ShowInTaskbar = previousOutput;
		}
	}
	internal sealed class ActivatorSettings {
		internal static readonly ActivatorSettings Instance;
		internal static void FreeDatabase(ref System.Windows.Point versionList, double previousOutput)
		{
			versionList.Y = previousOutput;
		}
	}
	internal sealed class ActivatorStack {
		internal static readonly ActivatorStack Instance;
		internal static byte FreeDatabase(ref System.Drawing.Color versionList)
		{
			return versionList.G;
		}
	}
	internal sealed class ActivatorStream {
		internal static readonly ActivatorStream Instance;
		internal static double FreeDatabase(ref System.Windows.Size versionList)
		{
			return versionList.Width;
		}
	}
	internal sealed class ActivityEditor {
		internal static readonly ActivityEditor Instance;
		internal static double FreeDatabase(double versionList)
		{
			return System.Math.Log10(versionList);
		}
	}
	internal sealed class ActivitySerializer {
		internal static readonly ActivitySerializer Instance;
		internal static bool FreeDatabase(object versionList, object previousOutput)
		{
			return object.Equals(versionList, previousOutput);
		}
	}
	internal sealed class ActivitySettings {
		internal static readonly ActivitySettings Instance;
		internal static float FreeDatabase(float versionList, float previousOutput)
		{
			return System.Math.Min(versionList, previousOutput);
		}
	}
	internal sealed class AddinAttribute {
		internal static readonly AddinAttribute Instance;
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.KeyEventHandler previousOutput)
		{
			versionList.KeyUp -= previousOutput;
		}
	}
	internal sealed class AddinDictionary {
		internal static readonly AddinDictionary Instance;
		internal static System.Drawing.Brush FreeDatabase(ref System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush> versionList)
		{
			return versionList.Value;
		}
	}
	internal sealed class AddinEditor {
		internal static readonly AddinEditor Instance;
		internal static System.Windows.Media.Color FreeDatabase()
		{
			return System.Windows.Media.Colors.White;
		}
	}
	internal sealed class AddinLayout {
		internal static readonly AddinLayout Instance;
		internal static double FreeDatabase(int versionList)
		{
			throw new System.NotSupportedException();
		}
	}
	internal sealed class AddinList {
		internal static readonly AddinList Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Pen previousOutput, System.Drawing.Point[] logDisposed)
		{
			versionList.DrawLines(previousOutput, logDisposed);
		}
	}
	internal sealed class AddinLoader {
		internal static readonly AddinLoader Instance;
		internal static void FreeDatabase(System.Windows.Freezable versionList)
		{
			versionList.Freeze();
		}
	}
	internal sealed class AddinProvider {
		internal static readonly AddinProvider Instance;
		internal static bool FreeDatabase(double versionList)
		{
			return double.IsInfinity(versionList);
		}
	}
	internal sealed class AddinSite {
		internal static readonly AddinSite Instance;
		internal static double FreeDatabase(double versionList)
		{
			return System.Math.Truncate(versionList);
		}
	}
	internal sealed class AspectAttribute {
		internal static readonly AspectAttribute Instance;
		internal static string FreeDatabase(System.Globalization.DateTimeFormatInfo versionList)
		{
			return versionList.ShortDatePattern;
		}
	}
	internal sealed class AspectContext {
		internal static readonly AspectContext Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, string previousOutput)
		{
			versionList.Name = previousOutput;
		}
	}
	internal sealed class AspectDictionary {
		internal static readonly AspectDictionary Instance;
		internal static System.Windows.Input.ModifierKeys FreeDatabase()
		{
			return System.Windows.Input.Keyboard.Modifiers;
		}
	}
	internal sealed class AspectLayout {
		internal static readonly AspectLayout Instance;
		internal static string FreeDatabase(System.Windows.Window versionList)
		{
			return versionList.Name;
		}
	}
	internal sealed class AspectQueue {
		internal static readonly AspectQueue Instance;
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
		{
			versionList.MinHeight = previousOutput;
		}
	}
	internal sealed class AspectSettings {
		internal static readonly AspectSettings Instance;
		internal static object FreeDatabase(System.Runtime.Serialization.XmlObjectSerializer versionList, System.IO.Stream previousOutput)
		{
			return versionList.ReadObject(previousOutput);
		}
	}
	internal sealed class AssemblyLayout {
		internal static readonly AssemblyLayout Instance;
		internal static bool FreeDatabase(ref System.Guid? versionList)
		{
			return versionList.HasValue;
		}
	}
	internal sealed class AssemblyList {
		internal static readonly AssemblyList Instance;
		internal static System.Threading.Tasks.TaskFactory FreeDatabase()
		{
			return System.Threading.Tasks.Task.Factory;
		}
	}
	internal sealed class AssemblyToken {
		internal static readonly AssemblyToken Instance;
		internal static int FreeDatabase(ref System.Windows.Int32Rect versionList)
		{
			return versionList.X;
		}
	}
	internal sealed class AssistantContext {
		internal static readonly AssistantContext Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Pen previousOutput, System.Drawing.Point[] logDisposed)
		{
			versionList.DrawPolygon(previousOutput, logDisposed);
		}
	}
	internal sealed class AssistantEditor {
		internal static readonly AssistantEditor Instance;
		internal static void FreeDatabase(System.Windows.Controls.Primitives.TextBoxBase versionList, bool previousOutput)
		{
			versionList.AcceptsTab = previousOutput;
		}
	}
	internal sealed class AssistantFactory {
		internal static readonly AssistantFactory Instance;
		internal static decimal FreeDatabase(decimal versionList)
		{
			return System.Math.Abs(versionList);
		}
	}
	internal sealed class AssistantHelper {
		internal static readonly AssistantHelper Instance;
		internal static System.Windows.Controls.TextBox FreeDatabase()
		{
			return new System.Windows.Controls.TextBox();
		}
	}
	internal sealed class AssistantList {
		internal static readonly AssistantList Instance;
		internal static double FreeDatabase(ref System.TimeSpan versionList)
		{
			return versionList.TotalDays;
		}
	}
	internal sealed class BitmapHelper {
		internal static readonly BitmapHelper Instance;
		internal static byte FreeDatabase(ref System.Drawing.Color versionList)
		{
			return versionList.B;
		}
	}
	internal sealed class BitmapInvoker {
		internal static readonly BitmapInvoker Instance;
		internal static byte[] FreeDatabase(System.IO.MemoryStream versionList)
		{
			return versionList.ToArray();
		}
	}
	internal sealed class BitmapSite {
		internal static readonly BitmapSite Instance;
		internal static System.Windows.Media.Color FreeDatabase(byte versionList, byte previousOutput, byte logDisposed)
		{
			return System.Windows.Media.Color.FromRgb(versionList, previousOutput, logDisposed);
		}
	}
	internal sealed class BitmapToken {
		internal static readonly BitmapToken Instance;
		internal static System.Windows.Vector FreeDatabase(System.Windows.Vector versionList, System.Windows.Vector previousOutput)
		{
			return versionList + previousOutput;
		}
	}
	internal sealed class BookmarkEditor {
		internal static readonly BookmarkEditor Instance;
		internal static System.Windows.Input.MouseButtonState FreeDatabase(System.Windows.Input.MouseButtonEventArgs versionList)
		{
			return versionList.ButtonState;
		}
	}
	internal sealed class BookmarkStack {
		internal static readonly BookmarkStack Instance;
		internal static int FreeDatabase(ref System.Windows.Int32Rect versionList)
		{
			return versionList.Y;
		}
	}
	internal sealed class BuilderEditor {
		internal static readonly BuilderEditor Instance;
		internal static System.Windows.Media.Imaging.RenderTargetBitmap FreeDatabase(int versionList, int previousOutput, double logDisposed, double childLog, System.Windows.Media.PixelFormat rootCaption)
		{
			return new System.Windows.Media.Imaging.RenderTargetBitmap(versionList, previousOutput, logDisposed, childLog, rootCaption);
		}
	}
	internal sealed class BuilderHelper {
		internal static readonly BuilderHelper Instance;
		internal static int FreeDatabase(System.Drawing.Image versionList)
		{
			return versionList.Width;
		}
	}
	internal sealed class BuilderQueue {
		internal static readonly BuilderQueue Instance;
		internal static string FreeDatabase(object versionList)
		{
			return versionList.ToString();
		}
	}
	internal sealed class BuilderResolver {
		internal static readonly BuilderResolver Instance;
		internal static int FreeDatabase(string versionList)
		{
			return versionList.Length;
		}
	}
	internal sealed class BuilderSite {
		internal static readonly BuilderSite Instance;
		internal static string FreeDatabase(string versionList, object previousOutput)
		{
			return string.Format(versionList, previousOutput);
		}
	}
	internal sealed class BuilderTree {
		internal static readonly BuilderTree Instance;
		internal static System.Windows.Media.Geometry FreeDatabase(string versionList)
		{
			return System.Windows.Media.Geometry.Parse(versionList);
		}
	}
	internal sealed class ClientLayout {
		internal static readonly ClientLayout Instance;
		internal static System.Windows.Forms.Cursor FreeDatabase()
		{
			return System.Windows.Forms.Cursors.SizeAll;
		}
	}
	internal sealed class ClientTree {
		internal static readonly ClientTree Instance;
		internal static int FreeDatabase(ref System.DateTime versionList)
		{
			return versionList.Month;
		}
	}
	internal sealed class CommandAttribute {
		internal static readonly CommandAttribute Instance;
		internal static System.Windows.Media.GeometryCollection FreeDatabase(System.Windows.Media.GeometryGroup versionList)
		{
			return versionList.Children;
		}
	}
	internal sealed class CommandConverter {
		internal static readonly CommandConverter Instance;
		internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
		{
			return versionList.Bottom;
		}
	}
	internal sealed class CommandFactory {
		internal static readonly CommandFactory Instance;
		internal static void FreeDatabase(System.Drawing.Image versionList)
		{
			versionList.Dispose();
		}
	}
	internal sealed class CommandHelper {
		internal static readonly CommandHelper Instance;
		internal static int FreeDatabase(int versionList, int previousOutput)
		{
			return System.Math.Min(versionList, previousOutput);
		}
	}
	internal sealed class CommandInfo {
		internal static readonly CommandInfo Instance;
		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.Media.FontFamily previousOutput)
		{
			versionList.FontFamily = previousOutput;
		}
	}
	internal sealed class CommandQueue {
		internal static readonly CommandQueue Instance;
		internal static System.Drawing.Color FreeDatabase(int versionList, int previousOutput, int logDisposed, int childLog)
		{
			return System.Drawing.Color.FromArgb(versionList, previousOutput, logDisposed, childLog);
		}
	}
	internal sealed class ComponentEventArgs {
		internal static readonly ComponentEventArgs Instance;
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, object previousOutput)
		{
			versionList.DataContext = previousOutput;
		}
	}
	internal sealed class ComponentProvider {
		internal static readonly ComponentProvider Instance;
		internal static byte FreeDatabase(ref System.Windows.Media.Color versionList)
		{
			return versionList.R;
		}
	}
	internal sealed class ComponentQueue {
		internal static readonly ComponentQueue Instance;
		internal static System.Drawing.Graphics FreeDatabase(System.IntPtr versionList)
		{
			return System.Drawing.Graphics.FromHdc(versionList);
		}
	}
	internal sealed class ComponentResolver {
		internal static readonly ComponentResolver Instance;
		internal static double FreeDatabase(double versionList)
		{
			return System.Math.Abs(versionList);
		}
	}
	internal sealed class ComponentSite {
		internal static readonly ComponentSite Instance;
		internal static void FreeDatabase(System.Collections.Generic.IList<System.Windows.Media.Imaging.BitmapFrame> versionList, System.Windows.Media.Imaging.BitmapFrame previousOutput)
		{
			versionList.Add(previousOutput);
		}
	}
	internal sealed class DialogOptions {
		internal static readonly DialogOptions Instance;
		internal static T FreeDatabase<T>(System.Collections.Generic.List<T> versionList, int previousOutput)
		{
			return versionList[previousOutput];
		}
	}
	internal sealed class MethodSet {
		internal static readonly MethodSet Instance;
		internal static System.Drawing.StringFormat FreeDatabase(System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat> versionList)
		{
			return versionList.Item3;
		}
	}
	internal sealed class NetworkLayout {
		internal static readonly NetworkLayout Instance;
		internal static int FreeDatabase(System.Collections.Generic.List<TickRecord> versionList)
		{
			return versionList.Count;
		}
	}
	internal sealed class NetworkResolver {
		internal static readonly NetworkResolver Instance;
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, System.Windows.SizeChangedEventHandler previousOutput)
		{
			versionList.SizeChanged += previousOutput;
		}
	}
	internal sealed class NetworkSet {
		internal static readonly NetworkSet Instance;
		internal static NLog.Logger FreeDatabase()
		{
			return NLog.LogManager.GetCurrentClassLogger();
		}
	}
	internal sealed class NetworkType {
		internal static readonly NetworkType Instance;
		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.X;
		}
	}
	internal sealed class NodeContext {
		internal static readonly NodeContext Instance;
		internal static System.IntPtr FreeDatabase(System.Drawing.Graphics versionList)
		{
			return versionList.GetHdc();
		}
	}
	internal sealed class NodeEditor {
		internal static readonly NodeEditor Instance;
		internal static bool FreeDatabase(System.Guid versionList, System.Guid previousOutput)
		{
			return versionList == previousOutput;
		}
	}
	internal sealed class NodeEventArgs {
		internal static readonly NodeEventArgs Instance;
		internal static System.Windows.Application FreeDatabase()
		{
			return System.Windows.Application.Current;
		}
	}
	internal sealed class NodeInfo {
		internal static readonly NodeInfo Instance;
		internal static System.Drawing.Pen FreeDatabase(System.Drawing.Color versionList)
		{
			return new System.Drawing.Pen(versionList);
		}
	}
	internal sealed class NodeInvoker {
		internal static readonly NodeInvoker Instance;
		internal static System.Drawing.Point FreeDatabase()
		{
			return System.Windows.Forms.Cursor.Position;
		}
	}
	internal sealed class NodeList {
		internal static readonly NodeList Instance;
		internal static System.IO.MemoryStream FreeDatabase(byte[] versionList)
		{
			return new System.IO.MemoryStream(versionList);
		}
	}
	internal sealed class NodeSerializer {
		internal static readonly NodeSerializer Instance;
		internal static System.Text.StringBuilder FreeDatabase()
		{
			return new System.Text.StringBuilder();
		}
	}
	internal sealed class NodeSettings {
		internal static readonly NodeSettings Instance;
		internal static float FreeDatabase(float versionList, float previousOutput)
		{
			return System.Math.Max(versionList, previousOutput);
		}
	}
	internal sealed class NodeType {
		internal static readonly NodeType Instance;
		internal static System.Windows.Size SortProcess(System.Windows.UIElement versionList)
		{
			return versionList.RenderSize;
		}
	}
	internal sealed class OptionsCollection {
		internal static readonly OptionsCollection Instance;
		internal static void FreeDatabase(System.Windows.Threading.Dispatcher versionList, System.Windows.Threading.DispatcherPriority previousOutput, System.Delegate logDisposed)
		{
			versionList.BeginInvoke(previousOutput, logDisposed);
		}
	}
	internal sealed class OptionsConverter {
		internal static readonly OptionsConverter Instance;
		internal static System.Drawing.Color FreeDatabase(System.Windows.Forms.Control versionList)
		{
			return versionList.BackColor;
		}
	}
	internal sealed class OptionsQueue {
		internal static readonly OptionsQueue Instance;
		internal static System.Guid FreeDatabase(ref System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush> versionList)
		{
			return versionList.Key;
		}
	}
	internal sealed class OptionsScope {
		internal static readonly OptionsScope Instance;
		internal static int FreeDatabase(int versionList)
		{
			return System.Math.Abs(versionList);
		}
	}
	internal sealed class OptionsTable {
		internal static readonly OptionsTable Instance;
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, System.Windows.Style previousOutput)
		{
			versionList.Style = previousOutput;
		}
	}
	internal sealed class OptionsType {
		internal static readonly OptionsType Instance;
		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.FontWeight previousOutput)
		{
			versionList.FontWeight = previousOutput;
		}
	}
	internal sealed class OutlineDesigner {
		internal static readonly OutlineDesigner Instance;
		internal static System.NotImplementedException FreeDatabase()
		{
			return new System.NotImplementedException();
		}
	}
	internal sealed class OutlineEditor {
		internal static readonly OutlineEditor Instance;
		internal static System.Windows.Window FreeDatabase()
		{
			return new System.Windows.Window();
		}
	}
	internal sealed class OutlineFactory {
		internal static readonly OutlineFactory Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Color previousOutput)
		{
			versionList.Clear(previousOutput);
		}
	}
	internal sealed class OutlineStream {
		internal static readonly OutlineStream Instance;
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			versionList.Move += previousOutput;
		}
	}
	internal sealed class PackageEventArgs {
		internal static readonly PackageEventArgs Instance;
		internal static void FreeDatabase(System.Windows.Media.DrawingContext versionList, System.Windows.Media.Transform previousOutput)
		{
			versionList.PushTransform(previousOutput);
		}
	}
	internal sealed class PackageInfo {
		internal static readonly PackageInfo Instance;
		internal static void FreeDatabase(System.Windows.Controls.Primitives.TextBoxBase versionList, System.Windows.Controls.TextChangedEventHandler previousOutput)
		{
			versionList.TextChanged += previousOutput;
		}
	}
	internal sealed class PackageList {
		internal static readonly PackageList Instance;
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
		{
			versionList.MinWidth = previousOutput;
		}
	}
	internal sealed class PackageResolver {
		internal static readonly PackageResolver Instance;
		internal static bool FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.IsEmpty;
		}
	}
	internal sealed class PackageType {
		internal static readonly PackageType Instance;
		internal static void FreeDatabase(ref System.Windows.Rect versionList, double previousOutput)
		{
			versionList.X = previousOutput;
		}
	}
	internal sealed class PageCollection {
		internal static readonly PageCollection Instance;
		internal static System.Delegate FreeDatabase(System.Delegate versionList, System.Delegate previousOutput)
		{
			return System.Delegate.Remove(versionList, previousOutput);
		}
	}
	internal sealed class PageEventArgs {
		internal static readonly PageEventArgs Instance;
		internal static System.Drawing.Font FreeDatabase(string versionList, float previousOutput)
		{
			return new System.Drawing.Font(versionList, previousOutput);
		}
	}
	internal sealed class PageFactory {
		internal static readonly PageFactory Instance;
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
		{
			versionList.Height = previousOutput;
		}
	}
	internal sealed class PageList {
		internal static readonly PageList Instance;
		internal static string FreeDatabase(string versionList, object previousOutput, object logDisposed)
		{
			return string.Format(versionList, previousOutput, logDisposed);
		}
	}
	internal sealed class PageScope {
		internal static readonly PageScope Instance;
		internal static bool FreeDatabase(double versionList)
		{
			return double.IsNegativeInfinity(versionList);
		}
	}
	internal sealed class PageSerializer {
		internal static readonly PageSerializer Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Brush previousOutput, int logDisposed, int childLog, int rootCaption, int lockToken)
		{
			versionList.FillRectangle(previousOutput, logDisposed, childLog, rootCaption, lockToken);
		}
	}
	internal sealed class PageSet {
		internal static readonly PageSet Instance;
		internal static System.Runtime.Serialization.DataContractSerializer FreeDatabase(System.Type versionList, System.Collections.Generic.IEnumerable<System.Type> previousOutput)
		{
			return new System.Runtime.Serialization.DataContractSerializer(versionList, previousOutput);
		}
	}
	internal sealed class PageStack {
		internal static readonly PageStack Instance;
		internal static System.Drawing.Point FreeDatabase(System.Windows.Forms.Control versionList, System.Drawing.Point previousOutput)
		{
			return versionList.PointToScreen(previousOutput);
		}
	}
	internal sealed class PageStream {
		internal static readonly PageStream Instance;
		internal static System.Windows.Media.VisualBrush FreeDatabase(System.Windows.Media.Visual versionList)
		{
			return new System.Windows.Media.VisualBrush(versionList);
		}
	}
	internal sealed class PageType {
		internal static readonly PageType Instance;
		internal static System.Guid FreeDatabase(System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat> versionList)
		{
			return versionList.Item1;
		}
	}
	internal sealed class Pane {
		internal static readonly Pane Instance;
		internal static System.ArgumentNullException FreeDatabase(string versionList)
		{
			return new System.ArgumentNullException(versionList);
		}
	}
	internal sealed class PaneConverter {
		internal static readonly PaneConverter Instance;
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
		{
			versionList.MaxWidth = previousOutput;
		}
	}
	internal sealed class PaneDictionary {
		internal static readonly PaneDictionary Instance;
		internal static object FreeDatabase(System.Type versionList, object[] previousOutput)
		{
			return System.Activator.CreateInstance(versionList, previousOutput);
		}
	}
	internal sealed class PaneEventArgs {
		internal static readonly PaneEventArgs Instance;
		internal static byte[] FreeDatabase(System.Text.Encoding versionList, string previousOutput)
		{
			return versionList.GetBytes(previousOutput);
		}
	}
	internal sealed class PaneProvider {
		internal static readonly PaneProvider Instance;
		internal static System.Drawing.Rectangle FreeDatabase()
		{
			return System.Windows.Forms.Cursor.Clip;
		}
	}
	internal sealed class PaneResolver {
		internal static readonly PaneResolver Instance;
		internal static System.Drawing.Font FreeDatabase(System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat> versionList)
		{
			return versionList.Item2;
		}
	}
	internal sealed class PaneTable {
		internal static readonly PaneTable Instance;
		internal static System.DateTime FreeDatabase(ref System.DateTime versionList, double previousOutput)
		{
			return versionList.AddSeconds(previousOutput);
		}
	}
	internal sealed class PartitionAttribute {
		internal static readonly PartitionAttribute Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Pen previousOutput, System.Drawing.Rectangle logDisposed)
		{
			versionList.DrawRectangle(previousOutput, logDisposed);
		}
	}
	internal sealed class PartitionDesigner {
		internal static readonly PartitionDesigner Instance;
		internal static System.Windows.Media.GeometryGroup FreeDatabase()
		{
			return new System.Windows.Media.GeometryGroup();
		}
	}
	internal sealed class PartitionFactory {
		internal static readonly PartitionFactory Instance;
		internal static double FreeDatabase(double versionList)
		{
			return System.Math.Floor(versionList);
		}
	}
	internal sealed class PartitionHelper {
		internal static readonly PartitionHelper Instance;
		internal static bool FreeDatabase(string versionList, string previousOutput)
		{
			return versionList != previousOutput;
		}
	}
	internal sealed class PartitionInvoker {
		internal static readonly PartitionInvoker Instance;
		internal static System.Windows.Media.Color FreeDatabase()
		{
			return System.Windows.SystemColors.HighlightColor;
		}
	}
	internal sealed class PathInfo {
		internal static readonly PathInfo Instance;
		internal static void FreeDatabase(System.Globalization.DateTimeFormatInfo versionList, string previousOutput)
		{
			versionList.FullDateTimePattern = previousOutput;
		}
	}
	internal sealed class PathManager {
		internal static readonly PathManager Instance;
		internal static double FreeDatabase(ref System.Windows.Point versionList)
		{
			return versionList.X;
		}
	}
	internal sealed class PathQueue {
		internal static readonly PathQueue Instance;
		internal static void FreeDatabase(System.Drawing.Pen versionList)
		{
			versionList.Dispose();
		}
	}
	internal sealed class PathToken {
		internal static readonly PathToken Instance;
		internal static void FreeDatabase<T>(System.Collections.Generic.List<T> versionList, int previousOutput, int logDisposed)
		{
			versionList.RemoveRange(previousOutput, logDisposed);
		}
	}
	internal sealed class PathType {
		internal static readonly PathType Instance;
		internal static System.Windows.Forms.Cursor FreeDatabase()
		{
			return System.Windows.Forms.Cursors.SizeWE;
		}
	}
	internal sealed class PcitureContext {
		internal static readonly PcitureContext Instance;
		internal static int FreeDatabase(ref System.Drawing.Point versionList)
		{
			return versionList.X;
		}
	}
	internal sealed class PcitureLoader {
		internal static readonly PcitureLoader Instance;
		internal static object FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			return versionList.DataContext;
		}
	}
	internal sealed class PcitureQueue {
		internal static readonly PcitureQueue Instance;
		internal static System.Windows.Media.DrawingContext FreeDatabase(System.Windows.Media.DrawingVisual versionList)
		{
			return versionList.RenderOpen();
		}
	}
	internal sealed class PluginFactory {
		internal static readonly PluginFactory Instance;
		internal static int FreeDatabase<T>(System.Collections.Generic.List<T> versionList)
		{
			return versionList.Count;
		}
	}
	internal sealed class PluginInvoker {
		internal static readonly PluginInvoker Instance;
		internal static bool FreeDatabase(double versionList)
		{
			return double.IsPositiveInfinity(versionList);
		}
	}
	internal sealed class PluginQueue {
		internal static readonly PluginQueue Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, bool previousOutput)
		{
			versionList.Topmost = previousOutput;
		}
	}
	internal sealed class PluginStack {
		internal static readonly PluginStack Instance;
		internal static void FreeDatabase(System.Windows.Media.GeometryCollection versionList, System.Windows.Media.Geometry previousOutput)
		{
			versionList.Add(previousOutput);
		}
	}
	internal sealed class ProcessAttribute {
		internal static readonly ProcessAttribute Instance;
		internal static bool FreeDatabase(System.Windows.Media.Color versionList, System.Windows.Media.Color previousOutput)
		{
			return versionList == previousOutput;
		}
	}
	internal sealed class ProcessContext {
		internal static readonly ProcessContext Instance;
		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.Top;
		}
	}
	internal sealed class ProcessEditor {
		internal static readonly ProcessEditor Instance;
		internal static System.Type FreeDatabase(object versionList)
		{
			return versionList.GetType();
		}
	}
	internal sealed class ProcessInvoker {
		internal static readonly ProcessInvoker Instance;
		internal static void FreeDatabase(System.Windows.Media.DrawingContext versionList, System.Windows.Media.Brush previousOutput, System.Windows.Media.Pen logDisposed, System.Windows.Rect childLog)
		{
			versionList.DrawRectangle(previousOutput, logDisposed, childLog);
		}
	}
	internal sealed class ProcessSerializer {
		internal static readonly ProcessSerializer Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, System.EventHandler previousOutput)
		{
			versionList.Closed += previousOutput;
		}
	}
	internal sealed class Project {
		internal static readonly Project Instance;
		internal static double FreeDatabase(double versionList, int previousOutput)
		{
			return System.Math.Round(versionList, previousOutput);
		}
	}
	internal sealed class ProjectDictionary {
		internal static readonly ProjectDictionary Instance;
		internal static double FreeDatabase(System.Windows.Window versionList)
		{
			return versionList.Top;
		}
	}
	internal sealed class ProjectHelper {
		internal static readonly ProjectHelper Instance;
		internal static bool FreeDatabase(float versionList)
		{
			return float.IsPositiveInfinity(versionList);
		}
	}
	internal sealed class QueueCollection {
		internal static readonly QueueCollection Instance;
		internal static byte FreeDatabase(ref System.Windows.Media.Color versionList)
		{
			return versionList.G;
		}
	}
	internal sealed class QueueDesigner {
		internal static readonly QueueDesigner Instance;
		internal static int FreeDatabase(ref System.DateTime versionList)
		{
			return versionList.Second;
		}
	}
	internal sealed class QueueDictionary {
		internal static readonly QueueDictionary Instance;
		internal static System.Globalization.CultureInfo FreeDatabase(System.Globalization.CultureInfo versionList)
		{
			return (System.Globalization.CultureInfo)versionList.Clone();
		}
	}
	internal sealed class QueueLayout {
		internal static readonly QueueLayout Instance;
		internal static System.InvalidOperationException FreeDatabase(string versionList)
		{
			return new System.InvalidOperationException(versionList);
		}
	}
	internal sealed class QueueResolver {
		internal static readonly QueueResolver Instance;
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.MouseButtonEventHandler previousOutput)
		{
			versionList.PreviewMouseDown += previousOutput;
		}
	}
	internal sealed class ReferenceEventArgs {
		internal static readonly ReferenceEventArgs Instance;
		internal static bool FreeDatabase(ref System.Windows.Media.Color versionList, System.Windows.Media.Color previousOutput)
		{
			return versionList.Equals(previousOutput);
		}
	}
	internal sealed class ReferenceLayout {
		internal static readonly ReferenceLayout Instance;
		internal static System.Drawing.Bitmap FreeDatabase(int versionList, int previousOutput)
		{
			return new System.Drawing.Bitmap(versionList, previousOutput);
		}
	}
	internal sealed class RegistryConverter {
		internal static readonly RegistryConverter Instance;
		internal static int FreeDatabase(System.Collections.Generic.ICollection<TickRecord> versionList)
		{
			return versionList.Count;
		}
	}
	internal sealed class RegistryEventArgs {
		internal static readonly RegistryEventArgs Instance;
		internal static System.Windows.Media.Imaging.BitmapFrame FreeDatabase(System.Windows.Media.Imaging.BitmapSource versionList)
		{
			return System.Windows.Media.Imaging.BitmapFrame.Create(versionList);
		}
	}
	internal sealed class RegistryList {
		internal static readonly RegistryList Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Pen previousOutput, int logDisposed, int childLog, int rootCaption, int lockToken)
		{
			versionList.DrawEllipse(previousOutput, logDisposed, childLog, rootCaption, lockToken);
		}
	}
	internal sealed class RegistryQueue {
		internal static readonly RegistryQueue Instance;
		internal static void FreeDatabase(System.Runtime.Serialization.XmlObjectSerializer versionList, System.IO.Stream previousOutput, object logDisposed)
		{
			versionList.WriteObject(previousOutput, logDisposed);
		}
	}
	internal sealed class RegistryScope {
		internal static readonly RegistryScope Instance;
		internal static void FreeDatabase(ref System.Windows.Point versionList, double previousOutput)
		{
			versionList.X = previousOutput;
		}
	}
	internal sealed class RegistryTree {
		internal static readonly RegistryTree Instance;
		internal static byte FreeDatabase(ref System.Drawing.Color versionList)
		{
			return versionList.R;
		}
	}
	internal sealed class ResourceConverter {
		internal static readonly ResourceConverter Instance;
		internal static System.IO.MemoryStream FreeDatabase()
		{
			return new System.IO.MemoryStream();
		}
	}
	internal sealed class ResourceQueue {
		internal static readonly ResourceQueue Instance;
		internal static int FreeDatabase(ref System.Drawing.Point versionList)
		{
			return versionList.Y;
		}
	}
	internal sealed class ResourceScope {
		internal static readonly ResourceScope Instance;
		internal static void FreeDatabase(System.Windows.Controls.TextBox versionList, string previousOutput)
		{
			versionList.Text = previousOutput;
		}
	}
	internal sealed class ResourceStream {
		internal static readonly ResourceStream Instance;
		internal static bool FreeDatabase(ref System.Windows.Rect versionList, System.Windows.Rect previousOutput)
		{
			return versionList.IntersectsWith(previousOutput);
		}
	}
	internal sealed class ResourceTable {
		internal static readonly ResourceTable Instance;
		internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
		{
			return versionList.Left;
		}
	}
	internal sealed class SelectionProvider {
		internal static readonly SelectionProvider Instance;
		internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
		{
			versionList.Error(previousOutput);
		}
	}
	internal sealed class SelectionResolver {
		internal static readonly SelectionResolver Instance;
		internal static bool FreeDatabase(System.Windows.Point versionList, System.Windows.Point previousOutput)
		{
			return versionList == previousOutput;
		}
	}
	internal sealed class SelectionScope {
		internal static readonly SelectionScope Instance;
		internal static System.Windows.FontStyle FreeDatabase()
		{
			return System.Windows.FontStyles.Italic;
		}
	}
	internal sealed class ServerConverter {
		internal static readonly ServerConverter Instance;
		internal static System.Globalization.CultureInfo FreeDatabase(string versionList)
		{
			return System.Globalization.CultureInfo.GetCultureInfo(versionList);
		}
	}
	internal sealed class ServerDictionary {
		internal static readonly ServerDictionary Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Brush previousOutput, System.Drawing.Rectangle logDisposed)
		{
			versionList.FillEllipse(previousOutput, logDisposed);
		}
	}
	internal sealed class ServerEditor {
		internal static readonly ServerEditor Instance;
		internal static double FreeDatabase(double versionList)
		{
			return System.Math.Ceiling(versionList);
		}
	}
	internal sealed class ServerStack {
		internal static readonly ServerStack Instance;
		internal static System.Windows.Media.Pen FreeDatabase(System.Windows.Media.Brush versionList, double previousOutput)
		{
			return new System.Windows.Media.Pen(versionList, previousOutput);
		}
	}
	internal sealed class ServerTable {
		internal static readonly ServerTable Instance;
		internal static System.Windows.Rect FreeDatabase()
		{
			return System.Windows.Rect.Empty;
		}
	}
	internal sealed class SolutionHelper {
		internal static readonly SolutionHelper Instance;
		internal static string FreeDatabase(System.Windows.Media.FontFamily versionList)
		{
			return versionList.Source;
		}
	}
	internal sealed class SolutionQueue {
		internal static readonly SolutionQueue Instance;
		internal static bool FreeDatabase(System.Windows.Media.Color versionList, System.Windows.Media.Color previousOutput)
		{
			return versionList != previousOutput;
		}
	}
	internal sealed class SolutionResolver {
		internal static readonly SolutionResolver Instance;
		internal static int FreeDatabase(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>> versionList)
		{
			return versionList.Count;
		}
	}
	internal sealed class SolutionStack {
		internal static readonly SolutionStack Instance;
		internal static System.Windows.Point FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.TopLeft;
		}
	}
	internal sealed class SolutionToken {
		internal static readonly SolutionToken Instance;
		internal static System.Windows.Media.Imaging.BitmapEncoder FreeDatabase()
		{
			return new System.Windows.Media.Imaging.PngBitmapEncoder();
		}
	}
	internal sealed class StoreContext {
		internal static readonly StoreContext Instance;
		internal static void FreeDatabase(ref System.Windows.Rect versionList, double previousOutput)
		{
			versionList.Y = previousOutput;
		}
	}
	internal sealed class StoreOptions {
		internal static readonly StoreOptions Instance;
		internal static System.Type FreeDatabase(System.RuntimeTypeHandle versionList)
		{
			return System.Type.GetTypeFromHandle(versionList);
		}
	}
	internal sealed class StoreQueue {
		internal static readonly StoreQueue Instance;
		internal static System.DayOfWeek FreeDatabase(ref System.DateTime versionList)
		{
			return versionList.DayOfWeek;
		}
	}
	internal sealed class StoreService {
		internal static readonly StoreService Instance;
		internal static System.Windows.WindowCollection FreeDatabase(System.Windows.Window versionList)
		{
			return versionList.OwnedWindows;
		}
	}
	internal sealed class StreamCollection {
		internal static readonly StreamCollection Instance;
		internal static System.Windows.Media.Color FreeDatabase(byte versionList, byte previousOutput, byte logDisposed, byte childLog)
		{
			return System.Windows.Media.Color.FromArgb(versionList, previousOutput, logDisposed, childLog);
		}
	}
	internal sealed class StreamDictionary {
		internal static readonly StreamDictionary Instance;
		internal static System.Windows.Point FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.BottomRight;
		}
	}
	internal sealed class StreamEventArgs {
		internal static readonly StreamEventArgs Instance;
		internal static System.Windows.Vector FreeDatabase(System.Windows.Point versionList, System.Windows.Point previousOutput)
		{
			return versionList - previousOutput;
		}
	}
	internal sealed class StubDesigner {
		internal static readonly StubDesigner Instance;
		internal static System.Windows.Vector FreeDatabase(System.Windows.Vector versionList, double previousOutput)
		{
			return versionList / previousOutput;
		}
	}
	internal sealed class StubFactory {
		internal static readonly StubFactory Instance;
		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.Right;
		}
	}
	internal sealed class StubScope {
		internal static readonly StubScope Instance;
		internal static byte FreeDatabase(ref System.Windows.Media.Color versionList)
		{
			return versionList.A;
		}
	}
	internal sealed class StubSerializer {
		internal static readonly StubSerializer Instance;
		internal static void FreeDatabase(System.Drawing.StringFormat versionList, System.Drawing.StringFormatFlags previousOutput)
		{
			versionList.FormatFlags = previousOutput;
		}
	}
	internal sealed class StubService {
		internal static readonly StubService Instance;
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.MouseButtonEventHandler previousOutput)
		{
			versionList.MouseDown += previousOutput;
		}
	}
	internal sealed class StubSettings {
		internal static readonly StubSettings Instance;
		internal static System.Windows.FontWeight FreeDatabase()
		{
			return System.Windows.FontWeights.Normal;
		}
	}
	internal sealed class StubStack {
		internal static readonly StubStack Instance;
		internal static void FreeDatabase(ref System.Drawing.Rectangle versionList, int previousOutput, int logDisposed, int childLog, int rootCaption)
		{
			versionList = new System.Drawing.Rectangle(previousOutput, logDisposed, childLog, rootCaption);
		}
	}
	internal sealed class SymbolFactory {
		internal static readonly SymbolFactory Instance;
		internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
		{
			return versionList.Top;
		}
	}
	internal sealed class SymbolToken {
		internal static readonly SymbolToken Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, bool previousOutput)
		{
			versionList.AllowsTransparency = previousOutput;
		}
	}
	internal sealed class TemplateAttribute {
		internal static readonly TemplateAttribute Instance;
		internal static void FreeDatabase(System.Windows.Media.DrawingContext versionList, System.Windows.Media.Brush previousOutput, System.Windows.Media.Pen logDisposed, System.Windows.Media.Geometry childLog)
		{
			versionList.DrawGeometry(previousOutput, logDisposed, childLog);
		}
	}
	internal sealed class TemplateSerializer {
		internal static readonly TemplateSerializer Instance;
		internal static bool FreeDatabase()
		{
			return System.Windows.Interop.ComponentDispatcher.IsThreadModal;
		}
	}
	internal sealed class TextFileEditor {
		internal static readonly TextFileEditor Instance;
		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.Media.Brush previousOutput)
		{
			versionList.BorderBrush = previousOutput;
		}
	}
	internal sealed class TextFileInvoker {
		internal static readonly TextFileInvoker Instance;
		internal static void FreeDatabase<T>(System.Collections.Generic.List<T> versionList, T previousOutput)
		{
			versionList.Add(previousOutput);
		}
	}
	internal sealed class TextFileLoader {
		internal static readonly TextFileLoader Instance;
		internal static System.Drawing.Font FreeDatabase(System.Windows.Forms.Control versionList)
		{
			return versionList.Font;
		}
	}
	internal sealed class TextFileScope {
		internal static readonly TextFileScope Instance;
		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.Media.Brush previousOutput)
		{
			versionList.Background = previousOutput;
		}
	}
	internal sealed class TextFileType {
		internal static readonly TextFileType Instance;
		internal static System.DateTime FreeDatabase(ref System.DateTime versionList, int previousOutput)
		{
			return versionList.AddMonths(previousOutput);
		}
	}
	internal sealed class ToolbarConverter {
		internal static readonly ToolbarConverter Instance;
		internal static GarsaVik.Model.Programming.Chart.ChartPoint[] FreeDatabase(System.Collections.Generic.IEnumerable<System.Windows.Point> versionList)
		{
			return GarsaVik.Client.Chart.ViewModel.Tools.BaseTool.RebuildPage(versionList);
		}
	}
	internal sealed class ToolbarEventArgs {
		internal static readonly ToolbarEventArgs Instance;
		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.FontStyle previousOutput)
		{
			versionList.FontStyle = previousOutput;
		}
	}
	internal sealed class ToolbarInfo {
		internal static readonly ToolbarInfo Instance;
		internal static System.Windows.Input.Cursor SortProcess(System.Windows.FrameworkElement versionList)
		{
			return versionList.Cursor;
		}
	}
	internal sealed class ToolbarList {
		internal static readonly ToolbarList Instance;
		internal static System.Drawing.Brush FreeDatabase(System.Drawing.Color versionList)
		{
			return new System.Drawing.SolidBrush(versionList);
		}
	}
	internal sealed class ToolbarManager {
		internal static readonly ToolbarManager Instance;
		internal static int FreeDatabase(System.Text.StringBuilder versionList)
		{
			return versionList.Length;
		}
	}
	internal sealed class ToolbarTable {
		internal static readonly ToolbarTable Instance;
		internal static System.Windows.Media.DrawingVisual FreeDatabase()
		{
			return new System.Windows.Media.DrawingVisual();
		}
	}
	internal sealed class ToolboxDesigner {
		internal static readonly ToolboxDesigner Instance;
		internal static System.TimeSpan FreeDatabase(double versionList)
		{
			return System.TimeSpan.FromDays(versionList);
		}
	}
	internal sealed class ToolboxEditor {
		internal static readonly ToolboxEditor Instance;
		internal static void FreeDatabase(ref System.Drawing.Rectangle versionList, int previousOutput, int logDisposed)
		{
			versionList.Inflate(previousOutput, logDisposed);
		}
	}
	internal sealed class ToolboxLoader {
		internal static readonly ToolboxLoader Instance;
		internal static System.TimeSpan FreeDatabase(System.DateTime versionList, System.DateTime previousOutput)
		{
			return versionList - previousOutput;
		}
	}
	internal sealed class ToolboxOptions {
		internal static readonly ToolboxOptions Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Pen previousOutput, System.Drawing.Rectangle logDisposed)
		{
			versionList.DrawEllipse(previousOutput, logDisposed);
		}
	}
	internal sealed class ToolboxQueue {
		internal static readonly ToolboxQueue Instance;
		internal static void FreeDatabase(System.Windows.Window versionList, double previousOutput)
		{
			versionList.Top = previousOutput;
		}
	}
	internal sealed class ToolboxScope {
		internal static readonly ToolboxScope Instance;
		internal static int FreeDatabase(System.Collections.Generic.List<FunctionType> versionList)
		{
			return versionList.Count;
		}
	}
	internal sealed class ToolboxService {
		internal static readonly ToolboxService Instance;
		internal static void FreeDatabase(System.Windows.IInputElement versionList)
		{
			System.Windows.Input.Keyboard.Focus(versionList);
		}
	}
	internal sealed class ToolboxStack {
		internal static readonly ToolboxStack Instance;
		internal static double FreeDatabase(ref System.Windows.Size versionList)
		{
			return versionList.Height;
		}
	}
}
