/*
 * Gathers many small sealed holder classes, most of which declare a static Instance field of their
 * own type. Many also add one static method, FreeDatabase, whose body passes a single call,
 * property access or operator through to WPF, Windows Forms, System.Drawing, NLog or base class
 * library members. None of these methods keeps state or calls another; callers chain them, for
 * example creating a context menu, attaching it and opening it, or measuring an element, rendering
 * it to a bitmap and saving the encoder frames to a stream. DeviceStream.Lookup is the only shared
 * mutable field, and FunctionType is a value type whose alias properties read and write the same
 * seven fields.
 */
using System;
using System.Collections.Generic;

namespace Client.Chart {
	/// <summary>
	/// Every holder in this file declares Instance without an initializer or a static constructor.
	/// Each of these fields therefore reads as null for the whole run, and any access to a member
	/// through it throws NullReferenceException.
	/// </summary>
	internal sealed class ConfigCollection {
		internal static readonly ConfigCollection Instance;
		/// <summary>
		/// The != operator on System.Windows.Point compares X and Y as doubles with no tolerance,
		/// so (1.0, 2.0) and (1.0, 2.0000001) give true. Because NaN never equals NaN, a point that
		/// has a NaN coordinate also differs from itself here.
		/// </summary>
		internal static bool FreeDatabase(System.Windows.Point versionList, System.Windows.Point previousOutput)
		{
			return versionList != previousOutput;
		}
	}
	internal sealed class ConfigContext {
		internal static readonly ConfigContext Instance;
	}
	internal sealed class ConfigConverter {
		/// <summary>
		/// The protected internal modifier acts as internal here, because a sealed class has no
		/// derived types.
		/// </summary>
		protected internal static readonly ConfigConverter Instance;
	}
	internal sealed class ConfigDesigner {
		internal static readonly ConfigDesigner Instance;
		/// <summary>
		/// The caller's variable changes only if the DateTime constructor succeeds. The result is
		/// midnight with Kind Unspecified. A month of 13, a day past the month's end or a year
		/// outside 1 to 9999 throws ArgumentOutOfRangeException and leaves the variable as it was.
		/// </summary>
		internal static void FreeDatabase(ref System.DateTime versionList, int previousOutput, int logDisposed, int childLog)
		{
			versionList = new System.DateTime(previousOutput, logDisposed, childLog);
		}
	}
	internal sealed class ConfigEditor {
		internal static readonly ConfigEditor Instance;
	}
	internal sealed class ConfigResolver {
		protected internal static readonly ConfigResolver Instance;
	}
	internal sealed class ConfigScope {
		protected internal static readonly ConfigScope Instance;
	}
	internal sealed class ConfigSerializer {
		internal static readonly ConfigSerializer Instance;
	}
	internal sealed class ConfigSet {
		protected internal static readonly ConfigSet Instance;
	}
	internal sealed class ConfigSite {
		protected internal static readonly ConfigSite Instance;
		/// <summary>
		/// Contains answers only for this dictionary object. Unlike FindResource, it does not walk
		/// up the element tree or reach application resources, so a key defined on a parent element
		/// gives false here. DeploymentAttribute reads the value once this check has passed.
		/// </summary>
		internal static bool FreeDatabase(System.Windows.ResourceDictionary versionList, object previousOutput)
		{
			return versionList.Contains(previousOutput);
		}
	}
	internal sealed class ConfigTable {
		protected internal static readonly ConfigTable Instance;
	}
	internal sealed class ConfigToken {
		internal static readonly ConfigToken Instance;
		/// <summary>
		/// Convert.ToInt32 turns a null object into 0, so a missing value and a real zero look the
		/// same afterward. Doubles round to the nearest even integer, so 2.5 becomes 2 and 3.5
		/// becomes 4. Strings are parsed with the current culture, values outside the int range
		/// throw OverflowException, and objects that are not IConvertible throw
		/// InvalidCastException.
		/// </summary>
		internal static int FreeDatabase(object versionList)
		{
			return System.Convert.ToInt32(versionList);
		}
	}
	internal sealed class ConfigTree {
		protected internal static readonly ConfigTree Instance;
	}
	internal sealed class ConfigType {
		protected internal static readonly ConfigType Instance;
	}
	internal sealed class ConnectionAttribute {
		protected internal static readonly ConnectionAttribute Instance;
		/// <summary>
		/// Show returns at once and leaves the window modeless, unlike ShowDialog. A window that
		/// has already been closed through DriveManager cannot be shown again: WPF throws
		/// InvalidOperationException, so a new Window has to be created instead.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Window versionList)
		{
			versionList.Show();
		}
	}
	internal sealed class ConnectionCollection {
		protected internal static readonly ConnectionCollection Instance;
	}
	internal sealed class ConnectionHelper {
		internal static readonly ConnectionHelper Instance;
	}
	internal sealed class ConnectionLayout {
		protected internal static readonly ConnectionLayout Instance;
	}
	internal sealed class ConnectionList {
		internal static readonly ConnectionList Instance;
		/// <summary>
		/// String == is an ordinal, case-sensitive comparison, so "ab" and "AB" give false. Two
		/// null references compare equal, and null never equals a non-null string.
		/// </summary>
		internal static bool FreeDatabase(string versionList, string previousOutput)
		{
			return versionList == previousOutput;
		}
	}
	internal sealed class ConnectionManager {
		internal static readonly ConnectionManager Instance;
	}
	internal sealed class ConnectionService {
		internal static readonly ConnectionService Instance;
	}
	internal sealed class ConnectionSettings {
		protected internal static readonly ConnectionSettings Instance;
		/// <summary>
		/// Each += adds one more subscription, so attaching the same handler twice makes it run
		/// twice per change. ImageType.FreeDatabase removes one of them with -=.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			versionList.BackColorChanged += previousOutput;
		}
	}
	internal sealed class ConnectionTable {
		internal static readonly ConnectionTable Instance;
	}
	internal sealed class ConnectionTree {
		protected internal static readonly ConnectionTree Instance;
		/// <summary>
		/// Removal works only for a delegate equal to the one that was added, meaning the same
		/// method on the same target. A newly written lambda with the same body does not match, and
		/// removing a handler that is not attached does nothing.
		/// </summary>
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.MouseButtonEventHandler previousOutput)
		{
			versionList.PreviewMouseDown -= previousOutput;
		}
	}
	internal sealed class ContextDictionary {
		internal static readonly ContextDictionary Instance;
	}
	internal sealed class ContextFactory {
		internal static readonly ContextFactory Instance;
	}
	internal sealed class ContextHelper {
		protected internal static readonly ContextHelper Instance;
	}
	internal sealed class ContextLoader {
		protected internal static readonly ContextLoader Instance;
	}
	internal sealed class ContextResolver {
		protected internal static readonly ContextResolver Instance;
		/// <summary>
		/// After Dispose the brush's GDI+ handle is released and the brush can no longer be used
		/// for drawing. This includes a brush still held in a DeploymentEventArgs list entry, which
		/// keeps the same reference. Dispose only brushes the caller created.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Brush versionList)
		{
			versionList.Dispose();
		}
	}
	internal sealed class ContextSerializer {
		protected internal static readonly ContextSerializer Instance;
	}
	internal sealed class ContextService {
		internal static readonly ContextService Instance;
		/// <summary>
		/// Rect is a struct, so the ref parameter is what lets the caller's value change. The Width
		/// setter throws ArgumentException for a negative value and InvalidOperationException when
		/// the Rect is Rect.Empty.
		/// </summary>
		internal static void FreeDatabase(ref System.Windows.Rect versionList, double previousOutput)
		{
			versionList.Width = previousOutput;
		}
	}
	internal sealed class ContextSet {
		protected internal static readonly ContextSet Instance;
		/// <summary>
		/// The delegate is called directly. A null delegate throws NullReferenceException, and a
		/// multicast delegate runs its handlers in order. If one handler throws, the ones after it
		/// do not run and the exception reaches the caller.
		/// </summary>
		internal static void FreeDatabase(System.EventHandler<SelectionTree> versionList, object previousOutput, SelectionTree logDisposed)
		{
			versionList(previousOutput, logDisposed);
		}
	}
	internal sealed class ContextSite {
		protected internal static readonly ContextSite Instance;
	}
	internal sealed class ContextTree {
		protected internal static readonly ContextTree Instance;
	}
	internal sealed class ControlCollection {
		protected internal static readonly ControlCollection Instance;
	}
	internal sealed class ControlContext {
		protected internal static readonly ControlContext Instance;
	}
	internal sealed class ControlConverter {
		protected internal static readonly ControlConverter Instance;
	}
	internal sealed class ControlDesigner {
		protected internal static readonly ControlDesigner Instance;
	}
	internal sealed class ControlEditor {
		protected internal static readonly ControlEditor Instance;
	}
	internal sealed class ControlHelper {
		protected internal static readonly ControlHelper Instance;
	}
	internal sealed class ControlManager {
		internal static readonly ControlManager Instance;
		/// <summary>
		/// Type == compares exact runtime type identity and ignores inheritance, so comparing a
		/// derived type with its base type gives false. Type.IsAssignableFrom is the test that
		/// accounts for inheritance.
		/// </summary>
		internal static bool FreeDatabase(System.Type versionList, System.Type previousOutput)
		{
			return versionList == previousOutput;
		}
	}
	internal sealed class ControlSerializer {
		protected internal static readonly ControlSerializer Instance;
	}
	internal sealed class ControlService {
		internal static readonly ControlService Instance;
	}
	internal sealed class ControlStack {
		protected internal static readonly ControlStack Instance;
	}
	internal sealed class ControlStream {
		internal static readonly ControlStream Instance;
	}
	internal sealed class ControlTable {
		internal static readonly ControlTable Instance;
		/// <summary>
		/// The ref parameter only saves a copy; the Rect is not changed. For Rect.Empty, Width is
		/// negative infinity rather than 0, so sums that include it stay infinite.
		/// </summary>
		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.Width;
		}
	}
	internal sealed class DatabaseCollection {
		protected internal static readonly DatabaseCollection Instance;
		/// <summary>
		/// Clear sets Count to 0 but keeps the capacity. After the call any index passed to
		/// ImageHelper.FreeDatabase is out of range, until MenuTable.FreeDatabase adds records
		/// again.
		/// </summary>
		internal static void FreeDatabase(System.Collections.Generic.List<TickRecord> versionList)
		{
			versionList.Clear();
		}
	}
	internal sealed class DatabaseContext {
		protected internal static readonly DatabaseContext Instance;
		/// <summary>
		/// MainWindow is the first window created on the application's thread unless it has been
		/// set explicitly, and it can be null before any window exists. The Application object is
		/// thread-bound, so this is read from its own dispatcher thread.
		/// </summary>
		internal static System.Windows.Window FreeDatabase(System.Windows.Application versionList)
		{
			return versionList.MainWindow;
		}
	}
	internal sealed class DatabaseConverter {
		protected internal static readonly DatabaseConverter Instance;
		/// <summary>
		/// Left is in device-independent units of 1/96 inch, not in pixels. On a 144 DPI display,
		/// Left = 100 puts the window edge at 150 physical pixels. Negative values are valid for
		/// monitors placed left of the primary one.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Window versionList, double previousOutput)
		{
			versionList.Left = previousOutput;
		}
	}
	internal sealed class DatabaseDesigner {
		internal static readonly DatabaseDesigner Instance;
		/// <summary>
		/// Size.Empty is not new Size(0, 0). Its width and height are negative infinity, and
		/// IsEmpty is the test for it; comparing Width with 0 does not detect it.
		/// </summary>
		internal static System.Windows.Size FreeDatabase()
		{
			return System.Windows.Size.Empty;
		}
	}
	internal sealed class DatabaseEditor {
		internal static readonly DatabaseEditor Instance;
	}
	internal sealed class DatabaseFactory {
		internal static readonly DatabaseFactory Instance;
		/// <summary>
		/// FontWeights.Bold is a WPF FontWeight with OpenType weight 700. It is a different type
		/// from the GDI+ System.Drawing.FontStyle.Bold flag used with System.Drawing fonts.
		/// </summary>
		internal static System.Windows.FontWeight FreeDatabase()
		{
			return System.Windows.FontWeights.Bold;
		}
	}
	internal sealed class DatabaseHelper {
		internal static readonly DatabaseHelper Instance;
	}
	internal sealed class DatabaseInfo {
		internal static readonly DatabaseInfo Instance;
		/// <summary>
		/// GetObject looks the name up for the current UI culture and falls back to the neutral
		/// resources. A name that is not found gives null, not an exception, and a null name throws
		/// ArgumentNullException. The result is object and has to be cast, for example to a Bitmap.
		/// </summary>
		internal static object FreeDatabase(System.Resources.ResourceManager versionList, string previousOutput)
		{
			return versionList.GetObject(previousOutput);
		}
	}
	internal sealed class DatabaseManager {
		protected internal static readonly DatabaseManager Instance;
	}
	internal sealed class DatabaseProvider {
		internal static readonly DatabaseProvider Instance;
	}
	internal sealed class DatabaseQueue {
		protected internal static readonly DatabaseQueue Instance;
	}
	internal sealed class DatabaseResolver {
		protected internal static readonly DatabaseResolver Instance;
		/// <summary>
		/// ReleaseHdc has to pair with an earlier GetHdc on the same Graphics. Between the two
		/// calls, GDI+ drawing methods on that Graphics fail, so every Graphics-based helper here
		/// has to wait until this call has run.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.IntPtr previousOutput)
		{
			versionList.ReleaseHdc(previousOutput);
		}
	}
	internal sealed class DatabaseScope {
		internal static readonly DatabaseScope Instance;
		/// <summary>
		/// Decimal == compares numeric value and ignores scale, so 1.0m == 1.00m is true even
		/// though the two print differently.
		/// </summary>
		internal static bool FreeDatabase(decimal versionList, decimal previousOutput)
		{
			return versionList == previousOutput;
		}
	}
	internal sealed class DatabaseSerializer {
		internal static readonly DatabaseSerializer Instance;
	}
	internal sealed class DatabaseService {
		protected internal static readonly DatabaseService Instance;
	}
	internal sealed class DatabaseSite {
		protected internal static readonly DatabaseSite Instance;
		/// <summary>
		/// Measure updates DesiredSize, which ConditionToken.FreeDatabase reads. A NaN width or
		/// height throws InvalidOperationException. Passing positive infinity on both axes lets the
		/// element report its natural size, which MenuItemList needs to be followed by Arrange
		/// before rendering.
		/// </summary>
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Size previousOutput)
		{
			versionList.Measure(previousOutput);
		}
	}
	internal sealed class DatabaseStack {
		protected internal static readonly DatabaseStack Instance;
		/// <summary>
		/// The Resources getter creates an empty dictionary on first access, so the result is never
		/// null. Reading it on an element that had no resources therefore allocates one and
		/// attaches it to that element.
		/// </summary>
		internal static System.Windows.ResourceDictionary FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			return versionList.Resources;
		}
	}
	internal sealed class DatabaseStream {
		protected internal static readonly DatabaseStream Instance;
	}
	internal sealed class DatabaseType {
		protected internal static readonly DatabaseType Instance;
	}
	internal sealed class DeploymentAttribute {
		protected internal static readonly DeploymentAttribute Instance;
		/// <summary>
		/// The ResourceDictionary indexer returns null for a missing key instead of throwing,
		/// unlike the Dictionary indexer of DeviceStream.Lookup. A stored null looks the same as a
		/// missing key, so ConfigSite.FreeDatabase tells them apart.
		/// </summary>
		internal static object FreeDatabase(System.Windows.ResourceDictionary versionList, object previousOutput)
		{
			return versionList[previousOutput];
		}
	}
	internal sealed class DeploymentConverter {
		protected internal static readonly DeploymentConverter Instance;
	}
	internal sealed class DeploymentDesigner {
		protected internal static readonly DeploymentDesigner Instance;
	}
	internal sealed class DeploymentDictionary {
		protected internal static readonly DeploymentDictionary Instance;
	}
	internal sealed class DeploymentEventArgs {
		protected internal static readonly DeploymentEventArgs Instance;
		/// <summary>
		/// Add does not look at the Guid, so two pairs with the same key can sit in the list, and
		/// an index-based read through MethodAttribute returns whichever entry sits at that
		/// position. The brush is stored by reference, so disposing it elsewhere affects this
		/// entry.
		/// </summary>
		internal static void FreeDatabase(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>> versionList, System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush> previousOutput)
		{
			versionList.Add(previousOutput);
		}
	}
	internal sealed class DeploymentFactory {
		protected internal static readonly DeploymentFactory Instance;
	}
	internal sealed class DeploymentHelper {
		protected internal static readonly DeploymentHelper Instance;
	}
	internal sealed class DeploymentInfo {
		protected internal static readonly DeploymentInfo Instance;
	}
	internal sealed class DeploymentInvoker {
		protected internal static readonly DeploymentInvoker Instance;
	}
	internal sealed class DeploymentQueue {
		protected internal static readonly DeploymentQueue Instance;
	}
	internal sealed class DeploymentResolver {
		internal static readonly DeploymentResolver Instance;
	}
	internal sealed class DeploymentScope {
		internal static readonly DeploymentScope Instance;
	}
	internal sealed class DeploymentSettings {
		internal static readonly DeploymentSettings Instance;
		/// <summary>
		/// Math.Pow(2, 10) returns 1024. A negative base with a fractional exponent, as in Pow(-8,
		/// 1.0 / 3), returns NaN rather than -2. Pow(10, 400) overflows to positive infinity
		/// instead of throwing, and DiskScope can detect the NaN case.
		/// </summary>
		internal static double FreeDatabase(double versionList, double previousOutput)
		{
			return System.Math.Pow(versionList, previousOutput);
		}
	}
	internal sealed class DeploymentSite {
		internal static readonly DeploymentSite Instance;
		/// <summary>
		/// ConvertFromString accepts named colors and hex text in #RRGGBB or #AARRGGBB form, where
		/// the alpha comes first. Text it cannot parse throws FormatException. The result is a
		/// boxed System.Windows.Media.Color and has to be unboxed with a cast.
		/// </summary>
		internal static object FreeDatabase(string versionList)
		{
			return System.Windows.Media.ColorConverter.ConvertFromString(versionList);
		}
	}
	internal sealed class DeploymentToken {
		protected internal static readonly DeploymentToken Instance;
	}
	internal sealed class DeviceAttribute {
		internal static readonly DeviceAttribute Instance;
		/// <summary>
		/// Multiplying scales both components, so (3, 4) * 2 gives (6, 8) and the length grows from
		/// 5 to 10. A negative factor reverses the direction, and zero gives a zero vector.
		/// </summary>
		internal static System.Windows.Vector FreeDatabase(System.Windows.Vector versionList, double previousOutput)
		{
			return versionList * previousOutput;
		}
	}
	internal sealed class DeviceCollection {
		protected internal static readonly DeviceCollection Instance;
		/// <summary>
		/// Image.Height is in pixels, not physical units. The drawn size also depends on the
		/// image's resolution, as the note on DockingPaneEditor shows.
		/// </summary>
		internal static int FreeDatabase(System.Drawing.Image versionList)
		{
			return versionList.Height;
		}
	}
	internal sealed class DeviceConverter {
		internal static readonly DeviceConverter Instance;
		/// <summary>
		/// This returns the WPF System.Windows.FontStyle. It is a different type from
		/// System.Drawing.FontStyle, so it cannot be passed to the System.Drawing.Font used by the
		/// GDI+ drawing helpers here.
		/// </summary>
		internal static System.Windows.FontStyle FreeDatabase()
		{
			return System.Windows.FontStyles.Normal;
		}
	}
	internal sealed class DeviceDictionary {
		internal static readonly DeviceDictionary Instance;
		/// <summary>
		/// Both components are replaced through the ref parameter. Writing (5, -2) makes
		/// ImageProvider read 5 and DirectorySet read -2 from the same variable.
		/// </summary>
		internal static void FreeDatabase(ref System.Windows.Vector versionList, double previousOutput, double logDisposed)
		{
			versionList = new System.Windows.Vector(previousOutput, logDisposed);
		}
	}
	internal sealed class DeviceLayout {
		protected internal static readonly DeviceLayout Instance;
	}
	internal sealed class DeviceManager {
		protected internal static readonly DeviceManager Instance;
	}
	internal sealed class DeviceProvider {
		internal static readonly DeviceProvider Instance;
	}
	internal sealed class DeviceQueue {
		protected internal static readonly DeviceQueue Instance;
		/// <summary>
		/// Trimming applies only when the text has a layout rectangle to overflow, as with
		/// MenuService.FreeDatabase. The point overload in FunctionSerializer has no bounds, so
		/// trimming has no effect there.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.StringFormat versionList, System.Drawing.StringTrimming previousOutput)
		{
			versionList.Trimming = previousOutput;
		}
	}
	internal sealed class DeviceSerializer {
		internal static readonly DeviceSerializer Instance;
		/// <summary>
		/// This returns true only for null or a zero-length string. A string made of a single space
		/// returns false; string.IsNullOrWhiteSpace is the test that would treat it as blank.
		/// </summary>
		internal static bool FreeDatabase(string versionList)
		{
			return string.IsNullOrEmpty(versionList);
		}
	}
	internal sealed class DeviceService {
		internal static readonly DeviceService Instance;
	}
	internal sealed class DeviceSet {
		protected internal static readonly DeviceSet Instance;
	}
	internal sealed class DeviceSite {
		internal static readonly DeviceSite Instance;
		/// <summary>
		/// Cursors.Cross is a shared Windows Forms cursor, so it must not be disposed. It is not a
		/// System.Windows.Input.Cursor and cannot be assigned to a WPF element's Cursor property.
		/// </summary>
		internal static System.Windows.Forms.Cursor FreeDatabase()
		{
			return System.Windows.Forms.Cursors.Cross;
		}
	}
	internal sealed class DeviceStream {
		/// <summary>
		/// Unlike its neighbours, this field is neither readonly nor of its own type. It starts as
		/// null, so it must be assigned before lookups. Any code in the assembly can replace it at
		/// any time. Dictionary&lt;string, int&gt; is not safe for concurrent writes, so code that
		/// shares it across threads needs outside locking. Its indexer throws KeyNotFoundException
		/// for a missing key, and TryGetValue avoids that. A null key throws ArgumentNullException.
		/// </summary>
		internal static Dictionary<string, int> Lookup;
	}
	internal sealed class DeviceTable {
		internal static readonly DeviceTable Instance;
	}
	internal sealed class DeviceToken {
		protected internal static readonly DeviceToken Instance;
		/// <summary>
		/// While Alt is held, or for F10, WPF reports Key.System and puts the real key in
		/// SystemKey. A check on Key alone therefore misses Alt combinations.
		/// </summary>
		internal static System.Windows.Input.Key FreeDatabase(System.Windows.Input.KeyEventArgs versionList)
		{
			return versionList.Key;
		}
	}
	internal sealed class DialogCollection {
		protected internal static readonly DialogCollection Instance;
	}
	internal sealed class DialogContext {
		internal static readonly DialogContext Instance;
		/// <summary>
		/// DateTime comparison uses only Ticks and ignores Kind. A UTC value and a local value for
		/// the same instant can compare as different unless both are converted to the same Kind
		/// first.
		/// </summary>
		internal static bool FreeDatabase(System.DateTime versionList, System.DateTime previousOutput)
		{
			return versionList > previousOutput;
		}
	}
	internal sealed class DialogFactory {
		internal static readonly DialogFactory Instance;
	}
	internal sealed class DialogInfo {
		protected internal static readonly DialogInfo Instance;
	}
	internal sealed class DialogLayout {
		protected internal static readonly DialogLayout Instance;
		/// <summary>
		/// True opens the menu and false closes it. The menu also closes on its own when it loses
		/// focus or an item is clicked, so IsOpen can change without this call.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Controls.ContextMenu versionList, bool previousOutput)
		{
			versionList.IsOpen = previousOutput;
		}
	}
	internal sealed class DialogScope {
		protected internal static readonly DialogScope Instance;
		/// <summary>
		/// Whether anything is written depends on the logging rules configured for this logger's
		/// name at Warn level. With no matching rule, the call does nothing.
		/// </summary>
		internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
		{
			versionList.Warn(previousOutput);
		}
	}
	internal sealed class DialogSerializer {
		protected internal static readonly DialogSerializer Instance;
		/// <summary>
		/// The call goes through the interface, so any disposable can be passed. A null reference
		/// throws NullReferenceException. A second call is harmless only if the object's own
		/// Dispose allows it.
		/// </summary>
		internal static void FreeDatabase(System.IDisposable versionList)
		{
			versionList.Dispose();
		}
	}
	internal sealed class DialogSet {
		internal static readonly DialogSet Instance;
		/// <summary>
		/// The scale is centered at (0, 0), so factors (2, 0.5) map the point (10, 10) to (20, 5).
		/// Negative factors mirror the content across that origin.
		/// </summary>
		internal static System.Windows.Media.ScaleTransform FreeDatabase(double versionList, double previousOutput)
		{
			return new System.Windows.Media.ScaleTransform(versionList, previousOutput);
		}
	}
	internal sealed class DialogSite {
		internal static readonly DialogSite Instance;
	}
	internal sealed class DialogStack {
		protected internal static readonly DialogStack Instance;
		/// <summary>
		/// Appending a null string adds nothing and does not throw. The same builder is returned by
		/// Append but is not handed back here, so the caller keeps its own reference.
		/// </summary>
		internal static void FreeDatabase(System.Text.StringBuilder versionList, string previousOutput)
		{
			versionList.Append(previousOutput);
		}
	}
	internal sealed class DialogTree {
		internal static readonly DialogTree Instance;
		/// <summary>
		/// Encoding.UTF8 has a three-byte byte order mark as its preamble. Writers that emit the
		/// preamble, such as StreamWriter, put it at the start of a file, but GetBytes does not
		/// include it.
		/// </summary>
		internal static System.Text.Encoding FreeDatabase()
		{
			return System.Text.Encoding.UTF8;
		}
	}
	internal sealed class DirectoryContext {
		internal static readonly DirectoryContext Instance;
	}
	internal sealed class DirectoryConverter {
		protected internal static readonly DirectoryConverter Instance;
	}
	internal sealed class DirectoryDesigner {
		internal static readonly DirectoryDesigner Instance;
		/// <summary>
		/// Each call creates a separate ContextMenu. Like any WPF element it belongs to the thread
		/// that created it, so it is created and used on the UI thread and then opened through
		/// DialogLayout.
		/// </summary>
		internal static System.Windows.Controls.ContextMenu FreeDatabase()
		{
			return new System.Windows.Controls.ContextMenu();
		}
	}
	internal sealed class DirectoryFactory {
		protected internal static readonly DirectoryFactory Instance;
	}
	internal sealed class DirectoryHelper {
		internal static readonly DirectoryHelper Instance;
	}
	internal sealed class DirectoryLayout {
		internal static readonly DirectoryLayout Instance;
		/// <summary>
		/// SizeNS is a shared Windows Forms cursor showing a vertical two-headed arrow, and like
		/// DeviceSite's cursor it must not be disposed.
		/// </summary>
		internal static System.Windows.Forms.Cursor FreeDatabase()
		{
			return System.Windows.Forms.Cursors.SizeNS;
		}
	}
	internal sealed class DirectoryList {
		protected internal static readonly DirectoryList Instance;
	}
	internal sealed class DirectoryLoader {
		internal static readonly DirectoryLoader Instance;
		internal static double FreeDatabase(int versionList)
		{
			throw new System.NotSupportedException();
		}
	}
	internal sealed class DirectoryResolver {
		protected internal static readonly DirectoryResolver Instance;
		/// <summary>
		/// Setting ItemsSource while the Items collection already holds items added directly throws
		/// InvalidOperationException, and setting null returns the control to direct Items mode. A
		/// collection that does not raise change notifications, such as List&lt;T&gt;, does not
		/// show items added to it later.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Controls.ItemsControl versionList, System.Collections.IEnumerable previousOutput)
		{
			versionList.ItemsSource = previousOutput;
		}
	}
	internal sealed class DirectorySet {
		internal static readonly DirectorySet Instance;
		/// <summary>
		/// The ref parameter avoids a copy; the vector is only read. This pairs with
		/// DeviceDictionary, which writes both components.
		/// </summary>
		internal static double FreeDatabase(ref System.Windows.Vector versionList)
		{
			return versionList.Y;
		}
	}
	internal sealed class DirectorySite {
		internal static readonly DirectorySite Instance;
	}
	internal sealed class DirectoryStack {
		protected internal static readonly DirectoryStack Instance;
	}
	internal sealed class DirectoryTable {
		internal static readonly DirectoryTable Instance;
	}
	internal sealed class DirectoryToken {
		protected internal static readonly DirectoryToken Instance;
		/// <summary>
		/// KeyDown reaches the element only when it or a descendant has keyboard focus, which
		/// MenuList.FreeDatabase can give it. ImageOptions.FreeDatabase removes the same handler.
		/// </summary>
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.KeyEventHandler previousOutput)
		{
			versionList.KeyDown += previousOutput;
		}
	}
	internal sealed class DirectoryTree {
		protected internal static readonly DirectoryTree Instance;
		/// <summary>
		/// Frames is the encoder's live list, not a copy. Frames added to it are what
		/// EmulatorLayout.FreeDatabase writes when the encoder is saved, so they have to be added
		/// before that call.
		/// </summary>
		internal static System.Collections.Generic.IList<System.Windows.Media.Imaging.BitmapFrame> FreeDatabase(System.Windows.Media.Imaging.BitmapEncoder versionList)
		{
			return versionList.Frames;
		}
	}
	internal sealed class DiskAttribute {
		protected internal static readonly DiskAttribute Instance;
	}
	internal sealed class DiskDesigner {
		internal static readonly DiskDesigner Instance;
	}
	internal sealed class DiskDictionary {
		protected internal static readonly DiskDictionary Instance;
	}
	internal sealed class DiskEditor {
		protected internal static readonly DiskEditor Instance;
		/// <summary>
		/// MouseUp bubbles up from child elements. If a child such as a Button marks it as handled,
		/// a handler attached with += does not run; only AddHandler with handledEventsToo set to
		/// true would see it.
		/// </summary>
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.MouseButtonEventHandler previousOutput)
		{
			versionList.MouseUp += previousOutput;
		}
	}
	internal sealed class DiskHelper {
		protected internal static readonly DiskHelper Instance;
	}
	internal sealed class DiskInvoker {
		protected internal static readonly DiskInvoker Instance;
	}
	internal sealed class DiskProvider {
		internal static readonly DiskProvider Instance;
		/// <summary>
		/// With the format "{0}-{1}-{2}" and arguments 1, 2 and 3, the result is "1-2-3". A
		/// placeholder index above 2 throws FormatException, and numbers are formatted with the
		/// current culture.
		/// </summary>
		internal static string FreeDatabase(string versionList, object previousOutput, object logDisposed, object childLog)
		{
			return string.Format(versionList, previousOutput, logDisposed, childLog);
		}
	}
	internal sealed class DiskScope {
		internal static readonly DiskScope Instance;
		/// <summary>
		/// NaN never compares equal to itself, so x == double.NaN is always false and this call is
		/// the reliable test. The Pow, Sqrt, Max and Min helpers here can all return NaN.
		/// </summary>
		internal static bool FreeDatabase(double versionList)
		{
			return double.IsNaN(versionList);
		}
	}
	internal sealed class DiskSerializer {
		internal static readonly DiskSerializer Instance;
	}
	internal sealed class DiskSet {
		internal static readonly DiskSet Instance;
	}
	internal sealed class DiskTree {
		protected internal static readonly DiskTree Instance;
	}
	internal sealed class DiskType {
		protected internal static readonly DiskType Instance;
		/// <summary>
		/// MeasureString adds some padding around the text, so the result is a bit wider than the
		/// glyphs alone. The width is a float, read by IconDesigner, and is usually rounded up
		/// before it is used as a pixel size.
		/// </summary>
		internal static System.Drawing.SizeF FreeDatabase(System.Drawing.Graphics versionList, string previousOutput, System.Drawing.Font logDisposed)
		{
			return versionList.MeasureString(previousOutput, logDisposed);
		}
	}
	internal sealed class DockingPaneCollection {
		internal static readonly DockingPaneCollection Instance;
		/// <summary>
		/// FromSeconds(1.5) gives one and a half seconds. NaN throws ArgumentException, and values
		/// beyond the TimeSpan range throw OverflowException. DockingPaneSettings converts the
		/// result back to seconds.
		/// </summary>
		internal static System.TimeSpan FreeDatabase(double versionList)
		{
			return System.TimeSpan.FromSeconds(versionList);
		}
	}
	internal sealed class DockingPaneConverter {
		protected internal static readonly DockingPaneConverter Instance;
	}
	internal sealed class DockingPaneEditor {
		protected internal static readonly DockingPaneEditor Instance;
		/// <summary>
		/// This overload draws the image at its physical size in inches. A 100-pixel-wide image at
		/// 72 DPI drawn on a 96 DPI Graphics therefore comes out about 133 pixels wide, not 100.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Image previousOutput, int logDisposed, int childLog)
		{
			versionList.DrawImage(previousOutput, logDisposed, childLog);
		}
	}
	internal sealed class DockingPaneEventArgs {
		internal static readonly DockingPaneEventArgs Instance;
		/// <summary>
		/// Bottom equals Y + Height, so Rect(10, 20, 30, 40) gives 60. For Rect.Empty it returns
		/// negative infinity.
		/// </summary>
		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.Bottom;
		}
	}
	internal sealed class DockingPaneLoader {
		protected internal static readonly DockingPaneLoader Instance;
	}
	internal sealed class DockingPaneOptions {
		internal static readonly DockingPaneOptions Instance;
		/// <summary>
		/// Math.Max can set a lower bound. Max(value, 0) turns -5 into 0 and leaves 7 unchanged.
		/// </summary>
		internal static int FreeDatabase(int versionList, int previousOutput)
		{
			return System.Math.Max(versionList, previousOutput);
		}
	}
	internal sealed class DockingPaneProvider {
		internal static readonly DockingPaneProvider Instance;
		/// <summary>
		/// A null value returns default(Guid), so a missing link and a stored default Guid look the
		/// same afterward. The ref parameter only avoids a copy; the nullable itself is not
		/// changed.
		/// </summary>
		internal static System.Guid FreeDatabase(ref System.Guid? versionList)
		{
			return versionList.GetValueOrDefault();
		}
	}
	internal sealed class DockingPaneScope {
		protected internal static readonly DockingPaneScope Instance;
	}
	internal sealed class DockingPaneSettings {
		internal static readonly DockingPaneSettings Instance;
		/// <summary>
		/// TotalSeconds keeps the fraction, so one minute and 30.5 seconds gives 90.5. The Seconds
		/// property would give only the whole-second component, 30.
		/// </summary>
		internal static double FreeDatabase(ref System.TimeSpan versionList)
		{
			return versionList.TotalSeconds;
		}
	}
	internal sealed class DomainDictionary {
		protected internal static readonly DomainDictionary Instance;
		/// <summary>
		/// ForeColorChanged is also raised when a parent's ForeColor changes and this control has
		/// no ForeColor of its own, because ForeColor is inherited from the parent.
		/// LineService.FreeDatabase removes the same handler.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			versionList.ForeColorChanged += previousOutput;
		}
	}
	internal sealed class DomainFactory {
		protected internal static readonly DomainFactory Instance;
	}
	internal sealed class DomainHelper {
		protected internal static readonly DomainHelper Instance;
	}
	internal sealed class DomainList {
		protected internal static readonly DomainList Instance;
	}
	internal sealed class DomainLoader {
		protected internal static readonly DomainLoader Instance;
		/// <summary>
		/// ForeColor is an ambient property, so a control that has never set it returns its
		/// parent's current value.
		/// </summary>
		internal static System.Drawing.Color FreeDatabase(System.Windows.Forms.Control versionList)
		{
			return versionList.ForeColor;
		}
	}
	internal sealed class DomainOptions {
		protected internal static readonly DomainOptions Instance;
	}
	internal sealed class DomainProvider {
		protected internal static readonly DomainProvider Instance;
		/// <summary>
		/// The Style object returned is shared by every element that uses it. Once in use it is
		/// sealed, and changing its setters throws InvalidOperationException, so a changed style
		/// has to be a new Style.
		/// </summary>
		internal static System.Windows.Style FreeDatabase(System.Windows.FrameworkElement versionList)
		{
			return versionList.Style;
		}
	}
	internal sealed class DomainResolver {
		internal static readonly DomainResolver Instance;
	}
	internal sealed class DomainService {
		protected internal static readonly DomainService Instance;
	}
	internal sealed class DomainStack {
		internal static readonly DomainStack Instance;
		/// <summary>
		/// Left is the same as X. For Rect.Empty it is positive infinity, the opposite sign of
		/// Width and Bottom.
		/// </summary>
		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.Left;
		}
	}
	internal sealed class DomainStream {
		internal static readonly DomainStream Instance;
		/// <summary>
		/// Cursor.Clip limits the mouse to a rectangle in screen coordinates for the whole desktop,
		/// not only this window. Assigning Rectangle.Empty removes the limit.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Rectangle versionList)
		{
			System.Windows.Forms.Cursor.Clip = versionList;
		}
	}
	internal sealed class DomainTable {
		protected internal static readonly DomainTable Instance;
		/// <summary>
		/// This undoes a subscription made by ImageLayout.FreeDatabase, and only when the same
		/// delegate instance is passed.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			versionList.Resize -= previousOutput;
		}
	}
	internal sealed class DriveDesigner {
		protected internal static readonly DriveDesigner Instance;
	}
	internal sealed class DriveEditor {
		protected internal static readonly DriveEditor Instance;
		/// <summary>
		/// Text returns the whole content. CaretIndex, read by MenuItemProvider and set by
		/// ConditionDictionary, is a position in this string, from 0 to its Length.
		/// </summary>
		internal static string FreeDatabase(System.Windows.Controls.TextBox versionList)
		{
			return versionList.Text;
		}
	}
	internal sealed class DriveHelper {
		protected internal static readonly DriveHelper Instance;
	}
	internal sealed class DriveLayout {
		internal static readonly DriveLayout Instance;
		/// <summary>
		/// Colors.Transparent has zero alpha and white color channels, so an animation or gradient
		/// toward it passes through light tones rather than dark ones.
		/// </summary>
		internal static System.Windows.Media.Color FreeDatabase()
		{
			return System.Windows.Media.Colors.Transparent;
		}
	}
	internal sealed class DriveList {
		internal static readonly DriveList Instance;
	}
	internal sealed class DriveManager {
		protected internal static readonly DriveManager Instance;
		/// <summary>
		/// Close raises Closing, which a handler can cancel and leave the window open, and then
		/// Closed. After it closes, the window cannot be shown again through ConnectionAttribute.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Window versionList)
		{
			versionList.Close();
		}
	}
	internal sealed class DriveOptions {
		protected internal static readonly DriveOptions Instance;
	}
	internal sealed class DriveScope {
		protected internal static readonly DriveScope Instance;
	}
	internal sealed class DriveSet {
		protected internal static readonly DriveSet Instance;
		/// <summary>
		/// Invalidate only marks the control for repainting; the Paint event runs later from the
		/// message loop. EditorScope.FreeDatabase repaints at once instead.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList)
		{
			versionList.Invalidate();
		}
	}
	internal sealed class DriveSettings {
		protected internal static readonly DriveSettings Instance;
	}
	internal sealed class DriveSite {
		internal static readonly DriveSite Instance;
	}
	internal sealed class DriveToken {
		internal static readonly DriveToken Instance;
	}
	internal sealed class DriveTree {
		internal static readonly DriveTree Instance;
	}
	internal sealed class DriveType {
		protected internal static readonly DriveType Instance;
	}
	internal sealed class EditorDictionary {
		protected internal static readonly EditorDictionary Instance;
	}
	internal sealed class EditorEditor {
		protected internal static readonly EditorEditor Instance;
		/// <summary>
		/// IsReadOnly blocks user edits only. Code can still set Text, and the caret and selection
		/// still work.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Controls.Primitives.TextBoxBase versionList, bool previousOutput)
		{
			versionList.IsReadOnly = previousOutput;
		}
	}
	internal sealed class EditorEventArgs {
		protected internal static readonly EditorEventArgs Instance;
	}
	internal sealed class EditorInfo {
		internal static readonly EditorInfo Instance;
		/// <summary>
		/// The string can be a single family name or a comma-separated list of fallback families. A
		/// name that is not installed does not throw here; rendering falls back to another font.
		/// </summary>
		internal static System.Windows.Media.FontFamily FreeDatabase(string versionList)
		{
			return new System.Windows.Media.FontFamily(versionList);
		}
	}
	internal sealed class EditorList {
		protected internal static readonly EditorList Instance;
		/// <summary>
		/// Color is a struct, so changing the value returned here does not change the brush. A
		/// frozen brush cannot be changed at all, and a new one comes from MethodCollection.
		/// </summary>
		internal static System.Windows.Media.Color FreeDatabase(System.Windows.Media.SolidColorBrush versionList)
		{
			return versionList.Color;
		}
	}
	internal sealed class EditorManager {
		protected internal static readonly EditorManager Instance;
	}
	internal sealed class EditorScope {
		protected internal static readonly EditorScope Instance;
		/// <summary>
		/// Refresh invalidates the control and its children and repaints them at once, so calling
		/// it inside a loop paints once per iteration.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList)
		{
			versionList.Refresh();
		}
	}
	internal sealed class EditorSettings {
		internal static readonly EditorSettings Instance;
		/// <summary>
		/// Math.Max returns NaN when either input is NaN, so Max(NaN, 1) is NaN. A NaN can
		/// therefore pass through an upper or lower bound.
		/// </summary>
		internal static double FreeDatabase(double versionList, double previousOutput)
		{
			return System.Math.Max(versionList, previousOutput);
		}
	}
	internal sealed class EditorSite {
		protected internal static readonly EditorSite Instance;
	}
	internal sealed class EditorStack {
		internal static readonly EditorStack Instance;
	}
	internal sealed class EditorToken {
		protected internal static readonly EditorToken Instance;
	}
	internal sealed class EmulatorAttribute {
		internal static readonly EmulatorAttribute Instance;
	}
	internal sealed class EmulatorContext {
		internal static readonly EmulatorContext Instance;
	}
	internal sealed class EmulatorDictionary {
		protected internal static readonly EmulatorDictionary Instance;
	}
	internal sealed class EmulatorFactory {
		protected internal static readonly EmulatorFactory Instance;
		/// <summary>
		/// FullDateTimePattern is the culture's pattern for the "F" format specifier, the long date
		/// followed by the long time. It can be given to MenuItemLoader to format a DateTime.
		/// </summary>
		internal static string FreeDatabase(System.Globalization.DateTimeFormatInfo versionList)
		{
			return versionList.FullDateTimePattern;
		}
	}
	internal sealed class EmulatorInvoker {
		protected internal static readonly EmulatorInvoker Instance;
	}
	internal sealed class EmulatorLayout {
		protected internal static readonly EmulatorLayout Instance;
		/// <summary>
		/// Save writes at the stream's current position and leaves the stream open, and the caller
		/// still owns it. Before another reader such as FileStream.FreeDatabase can use a
		/// memory-backed stream, its Position must be set back to 0.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Media.Imaging.BitmapEncoder versionList, System.IO.Stream previousOutput)
		{
			versionList.Save(previousOutput);
		}
	}
	internal sealed class EmulatorProvider {
		protected internal static readonly EmulatorProvider Instance;
	}
	internal sealed class EmulatorResolver {
		protected internal static readonly EmulatorResolver Instance;
	}
	internal sealed class EmulatorService {
		protected internal static readonly EmulatorService Instance;
	}
	internal sealed class EmulatorSettings {
		protected internal static readonly EmulatorSettings Instance;
	}
	internal sealed class EmulatorStack {
		protected internal static readonly EmulatorStack Instance;
	}
	internal sealed class EmulatorTable {
		internal static readonly EmulatorTable Instance;
	}
	internal sealed class EmulatorTree {
		protected internal static readonly EmulatorTree Instance;
	}
	internal sealed class EmulatorType {
		internal static readonly EmulatorType Instance;
	}
	internal sealed class FileCollection {
		protected internal static readonly FileCollection Instance;
		/// <summary>
		/// The setter throws InvalidOperationException on a read-only NumberFormatInfo, such as
		/// NumberFormatInfo.InvariantInfo or one taken from CultureInfo.GetCultureInfo. A writable
		/// copy comes from Clone.
		/// </summary>
		internal static void FreeDatabase(System.Globalization.NumberFormatInfo versionList, string previousOutput)
		{
			versionList.NumberDecimalSeparator = previousOutput;
		}
	}
	internal sealed class FileConverter {
		internal static readonly FileConverter Instance;
	}
	internal sealed class FileDictionary {
		internal static readonly FileDictionary Instance;
		/// <summary>
		/// This returns the ResourceManager of the project's generated Properties.Resources class.
		/// It is created once and shared, and DatabaseInfo.FreeDatabase uses it to look up objects
		/// by name.
		/// </summary>
		internal static System.Resources.ResourceManager FreeDatabase()
		{
			return global::GarsaVik.Client.Chart.Properties.Resources.ResourceManager;
		}
	}
	internal sealed class FileEditor {
		internal static readonly FileEditor Instance;
		/// <summary>
		/// Right equals X + Width and is exclusive. Rectangle(10, 0, 5, 1) has Right 15, while its
		/// last covered pixel column is 14.
		/// </summary>
		internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
		{
			return versionList.Right;
		}
	}
	internal sealed class FileEventArgs {
		internal static readonly FileEventArgs Instance;
		/// <summary>
		/// Y is the top edge in WPF's downward coordinate system. For Rect.Empty it is positive
		/// infinity.
		/// </summary>
		internal static double FreeDatabase(ref System.Windows.Rect versionList)
		{
			return versionList.Y;
		}
	}
	internal sealed class FileFactory {
		protected internal static readonly FileFactory Instance;
	}
	internal sealed class FileLoader {
		protected internal static readonly FileLoader Instance;
		/// <summary>
		/// The handler is called directly, so a null delegate throws NullReferenceException.
		/// EventArgs.Empty is the usual argument when there is nothing to pass.
		/// </summary>
		internal static void FreeDatabase(System.EventHandler versionList, object previousOutput, System.EventArgs logDisposed)
		{
			versionList(previousOutput, logDisposed);
		}
	}
	internal sealed class FileProvider {
		internal static readonly FileProvider Instance;
	}
	internal sealed class FileQueue {
		internal static readonly FileQueue Instance;
	}
	internal sealed class FileSerializer {
		internal static readonly FileSerializer Instance;
		/// <summary>
		/// With the format "{0:F2}" and 3.14159 the result is "3.14", using the current culture's
		/// decimal separator. A placeholder {1} throws FormatException, and literal braces have to
		/// be doubled.
		/// </summary>
		internal static string FreeDatabase(string versionList, object previousOutput)
		{
			return string.Format(versionList, previousOutput);
		}
	}
	internal sealed class FileStack {
		internal static readonly FileStack Instance;
		/// <summary>
		/// CurrentCulture is read for the calling thread, so a background thread can get a
		/// different culture from the UI thread. Its NumberFormat can be read-only, as the note on
		/// FileCollection explains.
		/// </summary>
		internal static System.Globalization.CultureInfo FreeDatabase()
		{
			return System.Globalization.CultureInfo.CurrentCulture;
		}
	}
	internal sealed class FileStream {
		/// <summary>
		/// This type shares its simple name with System.IO.FileStream. Inside this namespace, an
		/// unqualified FileStream resolves to this class, so code that needs the framework type
		/// must use the full name.
		/// </summary>
		internal static readonly FileStream Instance;
		/// <summary>
		/// GDI+ reads the image from the stream lazily, so the stream has to stay open for as long
		/// as the Bitmap is used. Data that is not a valid image throws ArgumentException.
		/// </summary>
		internal static System.Drawing.Bitmap FreeDatabase(System.IO.Stream versionList)
		{
			return new System.Drawing.Bitmap(versionList);
		}
	}
	/// <summary>
	/// This type shares its simple name with System.Windows.Forms.Form. Within Client.Chart, the
	/// local type takes precedence over the name brought in by a using directive.
	/// </summary>
	internal sealed class Form {
		protected internal static readonly Form Instance;
	}
	internal sealed class FormDesigner {
		protected internal static readonly FormDesigner Instance;
	}
	internal sealed class FormDictionary {
		protected internal static readonly FormDictionary Instance;
		/// <summary>
		/// Dispose releases the GDI+ font. A font held in a FormEditor tuple can no longer be drawn
		/// with afterward, so only fonts the caller created are disposed here.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Font versionList)
		{
			versionList.Dispose();
		}
	}
	internal sealed class FormEditor {
		protected internal static readonly FormEditor Instance;
		/// <summary>
		/// Tuple is an immutable reference type, so changing an entry means building a new tuple
		/// and storing it at the same index. Add allows duplicate Guids, and
		/// MethodInfo.FreeDatabase reads entries back by position.
		/// </summary>
		internal static void FreeDatabase(System.Collections.Generic.List<System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat>> versionList, System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat> previousOutput)
		{
			versionList.Add(previousOutput);
		}
	}
	internal sealed class FormEventArgs {
		protected internal static readonly FormEventArgs Instance;
	}
	internal sealed class FormInfo {
		protected internal static readonly FormInfo Instance;
	}
	internal sealed class FormManager {
		protected internal static readonly FormManager Instance;
		/// <summary>
		/// The ellipse fills the bounding box given by x, y, width and height. A circle of radius 5
		/// centered at (50, 40) needs (45, 35, 10, 10).
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Brush previousOutput, int logDisposed, int childLog, int rootCaption, int lockToken)
		{
			versionList.FillEllipse(previousOutput, logDisposed, childLog, rootCaption, lockToken);
		}
	}
	internal sealed class FormProvider {
		internal static readonly FormProvider Instance;
	}
	internal sealed class FormResolver {
		internal static readonly FormResolver Instance;
	}
	/// <summary>
	/// Both static fields stay null, because neither has an initializer and there is no static
	/// constructor. Default and Instance are therefore interchangeable for now, and both need a
	/// null check.
	/// </summary>
	internal sealed class FormService {
		internal static readonly FormService Instance;
		/// <summary>
		/// This field is always null. Its protected internal access is the same as internal,
		/// because the class is sealed.
		/// </summary>
		protected internal static readonly FormService Default;
		/// <summary>
		/// This returns null when the element has no ContextMenu. A menu found here can be opened
		/// or closed through DialogLayout.FreeDatabase.
		/// </summary>
		internal static System.Windows.Controls.ContextMenu SortProcess(System.Windows.FrameworkElement versionList)
		{
			return versionList.ContextMenu;
		}
	}
	internal sealed class FormSet {
		protected internal static readonly FormSet Instance;
	}
	internal sealed class FormToken {
		protected internal static readonly FormToken Instance;
	}
	internal sealed class FormTree {
		protected internal static readonly FormTree Instance;
	}
	internal sealed class Function {
		protected internal static readonly Function Instance;
		/// <summary>
		/// The handler is removed only when the same delegate instance that was added is passed;
		/// otherwise nothing changes.
		/// </summary>
		internal static void FreeDatabase(System.Windows.FrameworkElement versionList, System.Windows.SizeChangedEventHandler previousOutput)
		{
			versionList.SizeChanged -= previousOutput;
		}
	}
	internal sealed class FunctionAttribute {
		protected internal static readonly FunctionAttribute Instance;
		/// <summary>
		/// WindowStyle.None removes the title bar and caption buttons. Whether the window can still
		/// be resized depends separately on the value set through ImageDictionary.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.WindowStyle previousOutput)
		{
			versionList.WindowStyle = previousOutput;
		}
	}
	internal sealed class FunctionCollection {
		protected internal static readonly FunctionCollection Instance;
		/// <summary>
		/// Window.Left is NaN until it is set or the window has been placed, so
		/// DiskScope.FreeDatabase is the test before using it in arithmetic.
		/// </summary>
		internal static double FreeDatabase(System.Windows.Window versionList)
		{
			return versionList.Left;
		}
	}
	internal sealed class FunctionContext {
		internal static readonly FunctionContext Instance;
	}
	internal sealed class FunctionFactory {
		protected internal static readonly FunctionFactory Instance;
		/// <summary>
		/// Holding a key raises KeyDown repeatedly, with IsRepeat set, but raises KeyUp only once
		/// when the key is released.
		/// </summary>
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.KeyEventHandler previousOutput)
		{
			versionList.KeyUp += previousOutput;
		}
	}
	internal sealed class FunctionHelper {
		protected internal static readonly FunctionHelper Instance;
		/// <summary>
		/// The handler is called directly with the given sender and arguments. A null delegate
		/// throws NullReferenceException.
		/// </summary>
		internal static void FreeDatabase(System.EventHandler<global::Client.Contracts.ToolStatusEventArgs> versionList, object previousOutput, global::Client.Contracts.ToolStatusEventArgs logDisposed)
		{
			versionList(previousOutput, logDisposed);
		}
	}
	internal sealed class FunctionLoader {
		internal static readonly FunctionLoader Instance;
		/// <summary>
		/// Combined with EditorSettings this clamps a value. Min(Max(120, 0), 100) gives 100, and
		/// Min(Max(-5, 0), 100) gives 0.
		/// </summary>
		internal static double FreeDatabase(double versionList, double previousOutput)
		{
			return System.Math.Min(versionList, previousOutput);
		}
	}
	internal sealed class FunctionQueue {
		protected internal static readonly FunctionQueue Instance;
	}
	internal sealed class FunctionScope {
		internal static readonly FunctionScope Instance;
	}
	internal sealed class FunctionSerializer {
		protected internal static readonly FunctionSerializer Instance;
		/// <summary>
		/// With this overload, x and y are the anchor of the layout point and the text does not
		/// wrap. A StringFormat with Alignment set to Center centers the text on x instead of
		/// starting it there.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Graphics versionList, string previousOutput, System.Drawing.Font logDisposed, System.Drawing.Brush childLog, float rootCaption, float lockToken, System.Drawing.StringFormat messageToken)
		{
			versionList.DrawString(previousOutput, logDisposed, childLog, rootCaption, lockToken, messageToken);
		}
	}
	internal sealed class FunctionSet {
		protected internal static readonly FunctionSet Instance;
	}
	internal sealed class FunctionSite {
		protected internal static readonly FunctionSite Instance;
	}
	/// <summary>
	/// This is a value type. Assignment, passing as an argument and reading from a
	/// List&lt;FunctionType&gt; all copy it, so changing a field on a copy leaves the stored
	/// element as it was. To update an element in a list, read it, modify it, then write it back.
	/// </summary>
	public struct FunctionType {
		/// <summary>
		/// The Id field is a Guid, so equality is by value. Two copies of the same element compare
		/// equal on Id even when other fields differ.
		/// </summary>
		public Guid Id;
		/// <summary>
		/// This is a plain int with no range check, so negative values are accepted as they stand.
		/// </summary>
		public int Index;
		/// <summary>
		/// Rule is stored without validation. Its default is the zero value of its type.
		/// </summary>
		public GarsaVik.Model.Trade.ExecutionRule Rule;
		/// <summary>
		/// System.Windows.Point holds double X and Y values. Nothing here orders StartPoint and
		/// EndPoint, so StartPoint.X can be greater than EndPoint.X.
		/// </summary>
		public System.Windows.Point StartPoint;
		/// <summary>
		/// The end point may equal the start point, which gives a zero-length span. Code that
		/// divides by the distance between the two points must handle that case.
		/// </summary>
		public System.Windows.Point EndPoint;
		/// <summary>
		/// The null value means no level was set. This is distinct from 0, so callers should test
		/// HasValue before reading Value, because Value throws InvalidOperationException when the
		/// field is null.
		/// </summary>
		public int? Level;
		/// <summary>
		/// The null value means no linked element. The field only stores an identifier, so nothing
		/// here checks that the target exists, that it differs from this element's own Id, or that
		/// links avoid cycles.
		/// </summary>
		public Guid? LinkedId;
		/// <summary>
		/// Id is reached through Id, versionList and PositionId, so writing any one of them changes
		/// what the other two return.
		/// </summary>
		public Guid versionList { get => Id; set => Id = value; }
		public Guid PositionId { get => Id; set => Id = value; }
		/// <summary>
		/// messageToken reads and writes LinkedId, so setting it to null clears the link for both
		/// names.
		/// </summary>
		public Guid? messageToken { get => LinkedId; set => LinkedId = value; }
		/// <summary>
		/// previousOutput reads and writes Index directly.
		/// </summary>
		public int previousOutput { get => Index; set => Index = value; }
		/// <summary>
		/// logDisposed reads and writes Rule directly.
		/// </summary>
		public GarsaVik.Model.Trade.ExecutionRule logDisposed { get => Rule; set => Rule = value; }
		public System.Windows.Point @lock { get => StartPoint; set => StartPoint = value; }
		public System.Windows.Point P1 { get => StartPoint; set => StartPoint = value; }
		/// <summary>
		/// childLog and P2 both read and write EndPoint, so with StartPoint (1, 1) and P2 set to
		/// (4, 5) the span is 3 across and 4 down, which is 5 long.
		/// </summary>
		public System.Windows.Point childLog { get => EndPoint; set => EndPoint = value; }
		public System.Windows.Point P2 { get => EndPoint; set => EndPoint = value; }
		/// <summary>
		/// rootCaption and Creator both read and write Level, so clearing either one makes the
		/// other null as well.
		/// </summary>
		public int? rootCaption { get => Level; set => Level = value; }
		public int? Creator { get => Level; set => Level = value; }
	}
	/// <summary>
	/// This field is always null. It is never assigned, and readonly forbids assignment outside a
	/// static constructor.
	/// </summary>
	internal sealed class GroupContext {
		internal static readonly GroupContext Instance;
	}
	internal sealed class GroupEventArgs {
		internal static readonly GroupEventArgs Instance;
		/// <summary>
		/// Pbgra32 is 32 bits per pixel with premultiplied alpha, and RenderTargetBitmap accepts
		/// only this format. A row is four bytes per pixel, so a width of 200 needs a stride of
		/// 800.
		/// </summary>
		internal static System.Windows.Media.PixelFormat FreeDatabase()
		{
			return System.Windows.Media.PixelFormats.Pbgra32;
		}
	}
	internal sealed class GroupFactory {
		protected internal static readonly GroupFactory Instance;
		/// <summary>
		/// When true, Enter inserts a line break in the text box. When false, Enter is not
		/// consumed, so a default button on the window can handle it.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Controls.Primitives.TextBoxBase versionList, bool previousOutput)
		{
			versionList.AcceptsReturn = previousOutput;
		}
	}
	internal sealed class GroupLoader {
		protected internal static readonly GroupLoader Instance;
	}
	internal sealed class GroupOptions {
		internal static readonly GroupOptions Instance;
	}
	internal sealed class GroupProvider {
		protected internal static readonly GroupProvider Instance;
	}
	internal sealed class GroupSerializer {
		protected internal static readonly GroupSerializer Instance;
	}
	internal sealed class GroupService {
		internal static readonly GroupService Instance;
	}
	internal sealed class GroupSet {
		protected internal static readonly GroupSet Instance;
	}
	internal sealed class GroupStack {
		internal static readonly GroupStack Instance;
		/// <summary>
		/// Each call builds a new serializer, which inspects the type again. A serializer for the
		/// same type can be kept and reused.
		/// </summary>
		internal static System.Runtime.Serialization.DataContractSerializer FreeDatabase(System.Type versionList)
		{
			return new System.Runtime.Serialization.DataContractSerializer(versionList);
		}
	}
	internal sealed class GroupStream {
		internal static readonly GroupStream Instance;
	}
	internal sealed class IconConverter {
		internal static readonly IconConverter Instance;
		/// <summary>
		/// Guid != compares all sixteen bytes by value.
		/// </summary>
		internal static bool FreeDatabase(System.Guid versionList, System.Guid previousOutput)
		{
			return versionList != previousOutput;
		}
	}
	internal sealed class IconDesigner {
		internal static readonly IconDesigner Instance;
		/// <summary>
		/// The width comes from DiskType.MeasureString as a float. Math.Ceiling turns 37.2 into 38,
		/// so a pixel area based on it is not too narrow.
		/// </summary>
		internal static float FreeDatabase(ref System.Drawing.SizeF versionList)
		{
			return versionList.Width;
		}
	}
	internal sealed class IconDictionary {
		internal static readonly IconDictionary Instance;
		/// <summary>
		/// Int32Rect.Width is an int. For Int32Rect.Empty it is 0, not negative infinity as with
		/// Rect.Empty.
		/// </summary>
		internal static int FreeDatabase(ref System.Windows.Int32Rect versionList)
		{
			return versionList.Width;
		}
	}
	internal sealed class IconEditor {
		protected internal static readonly IconEditor Instance;
	}
	internal sealed class IconInvoker {
		protected internal static readonly IconInvoker Instance;
		/// <summary>
		/// FillRectangle covers exactly the rectangle's area, so (0, 0, 10, 10) fills 10 by 10
		/// pixels. MenuStack's outline of the same rectangle spans 11 pixels on each side.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Brush previousOutput, System.Drawing.Rectangle logDisposed)
		{
			versionList.FillRectangle(previousOutput, logDisposed);
		}
	}
	internal sealed class IconManager {
		protected internal static readonly IconManager Instance;
	}
	internal sealed class IconProvider {
		protected internal static readonly IconProvider Instance;
	}
	internal sealed class IconQueue {
		internal static readonly IconQueue Instance;
		/// <summary>
		/// NewLine is the platform's line separator, which is "\r\n" on Windows where these WPF and
		/// Windows Forms types run.
		/// </summary>
		internal static string FreeDatabase()
		{
			return System.Environment.NewLine;
		}
	}
	internal sealed class IconSettings {
		internal static readonly IconSettings Instance;
	}
	internal sealed class IconSite {
		protected internal static readonly IconSite Instance;
	}
	internal sealed class IconStack {
		protected internal static readonly IconStack Instance;
		/// <summary>
		/// The message is logged at Error level with the exception attached, so layouts that render
		/// the exception can show its type and stack trace.
		/// </summary>
		internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, System.Exception logDisposed)
		{
			versionList.ErrorException(previousOutput, logDisposed);
		}
	}
	internal sealed class IconStream {
		internal static readonly IconStream Instance;
		/// <summary>
		/// Size.Width is an int in pixels and is only read here.
		/// </summary>
		internal static int FreeDatabase(ref System.Drawing.Size versionList)
		{
			return versionList.Width;
		}
	}
	internal sealed class IconTree {
		internal static readonly IconTree Instance;
		/// <summary>
		/// Colors.Gray is fully opaque, with alpha 255, unlike DriveLayout's transparent color.
		/// </summary>
		internal static System.Windows.Media.Color FreeDatabase()
		{
			return System.Windows.Media.Colors.Gray;
		}
	}
	internal sealed class ImageDictionary {
		protected internal static readonly ImageDictionary Instance;
		/// <summary>
		/// ResizeMode decides whether the user can resize, minimize or maximize the window.
		/// Together with WindowStyle from FunctionAttribute it sets the frame.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.ResizeMode previousOutput)
		{
			versionList.ResizeMode = previousOutput;
		}
	}
	internal sealed class ImageEditor {
		internal static readonly ImageEditor Instance;
	}
	internal sealed class ImageHelper {
		protected internal static readonly ImageHelper Instance;
		/// <summary>
		/// The index has to be from 0 to Count - 1. With five records that is 0 to 4, and a
		/// List&lt;T&gt; throws ArgumentOutOfRangeException outside that range, including any index
		/// after DatabaseCollection clears it.
		/// </summary>
		internal static TickRecord FreeDatabase(System.Collections.Generic.IList<TickRecord> versionList, int previousOutput)
		{
			return versionList[previousOutput];
		}
	}
	internal sealed class ImageInfo {
		protected internal static readonly ImageInfo Instance;
	}
	internal sealed class ImageInvoker {
		internal static readonly ImageInvoker Instance;
	}
	internal sealed class ImageLayout {
		protected internal static readonly ImageLayout Instance;
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			// Resize is also raised when the form is minimized, and ClientSize can then be 0. A
			// handler that divides by the width or height has to allow for zero.
			versionList.Resize += previousOutput;
		}
	}
	internal sealed class ImageList {
		protected internal static readonly ImageList Instance;
	}
	internal sealed class ImageOptions {
		protected internal static readonly ImageOptions Instance;
		internal static void FreeDatabase(System.Windows.UIElement versionList, System.Windows.Input.KeyEventHandler previousOutput)
		{
			// This removes a KeyDown handler added through DirectoryToken, and only when the same
			// delegate instance is passed.
			versionList.KeyDown -= previousOutput;
		}
	}
	internal sealed class ImageProvider {
		internal static readonly ImageProvider Instance;
		/// <summary>
		/// The ref parameter only avoids a copy; X is read and the vector stays as it was.
		/// </summary>
		internal static double FreeDatabase(ref System.Windows.Vector versionList)
		{
			return versionList.X;
		}
	}
	internal sealed class ImageService {
		protected internal static readonly ImageService Instance;
	}
	internal sealed class ImageSet {
		internal static readonly ImageSet Instance;
	}
	internal sealed class ImageSite {
		protected internal static readonly ImageSite Instance;
	}
	internal sealed class ImageTable {
		protected internal static readonly ImageTable Instance;
	}
	internal sealed class ImageType {
		protected internal static readonly ImageType Instance;
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			// This removes a handler added through ConnectionSettings; a delegate that was never
			// added is ignored.
			versionList.BackColorChanged -= previousOutput;
		}
	}
	internal sealed class LineCollection {
		protected internal static readonly LineCollection Instance;
	}
	internal sealed class LineEditor {
		protected internal static readonly LineEditor Instance;
		/// <summary>
		/// Both endpoints are drawn, and the pen's width is centered on the line between them.
		/// </summary>
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Pen previousOutput, int logDisposed, int childLog, int rootCaption, int lockToken)
		{
			versionList.DrawLine(previousOutput, logDisposed, childLog, rootCaption, lockToken);
		}
	}
	internal sealed class LineScope {
		protected internal static readonly LineScope Instance;
		/// <summary>
		/// The double value is passed as the event argument to every handler on the delegate, in
		/// order. A null delegate throws NullReferenceException.
		/// </summary>
		internal static void FreeDatabase(System.EventHandler<double> versionList, object previousOutput, double logDisposed)
		{
			versionList(previousOutput, logDisposed);
		}
	}
	internal sealed class LineSerializer {
		protected internal static readonly LineSerializer Instance;
		/// <summary>
		/// Focus returns false when the control cannot take focus, for example when it is hidden or
		/// disabled. That result is discarded here, so a failed call gives no sign.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList)
		{
			versionList.Focus();
		}
	}
	internal sealed class LineService {
		protected internal static readonly LineService Instance;
		/// <summary>
		/// This removes a handler added through DomainDictionary.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			versionList.ForeColorChanged -= previousOutput;
		}
	}
	internal sealed class LineSet {
		protected internal static readonly LineSet Instance;
	}
	internal sealed class LineTable {
		internal static readonly LineTable Instance;
	}
	internal sealed class LineToken {
		internal static readonly LineToken Instance;
		/// <summary>
		/// Adding keeps the original Kind. Adding 90 minutes to 23:00 gives 00:30 on the next day,
		/// and going past DateTime.MaxValue throws ArgumentOutOfRangeException.
		/// </summary>
		internal static System.DateTime FreeDatabase(System.DateTime versionList, System.TimeSpan previousOutput)
		{
			return versionList + previousOutput;
		}
	}
	internal sealed class LineTree {
		internal static readonly LineTree Instance;
	}
	internal sealed class LineType {
		internal static readonly LineType Instance;
	}
	/// <summary>
	/// This type shares its simple name with System.Memory&lt;T&gt;. The two do not clash, because
	/// the generic arity differs.
	/// </summary>
	internal sealed class Memory {
		protected internal static readonly Memory Instance;
	}
	internal sealed class MemoryContext {
		protected internal static readonly MemoryContext Instance;
	}
	internal sealed class MemoryConverter {
		internal static readonly MemoryConverter Instance;
	}
	internal sealed class MemoryDesigner {
		protected internal static readonly MemoryDesigner Instance;
	}
	internal sealed class MemoryEditor {
		internal static readonly MemoryEditor Instance;
		/// <summary>
		/// Y grows downward in WPF coordinates, so a larger value means a point lower on screen.
		/// </summary>
		internal static double FreeDatabase(ref System.Windows.Point versionList)
		{
			return versionList.Y;
		}
	}
	internal sealed class MemoryHelper {
		protected internal static readonly MemoryHelper Instance;
	}
	internal sealed class MemoryLayout {
		internal static readonly MemoryLayout Instance;
	}
	internal sealed class MemoryQueue {
		protected internal static readonly MemoryQueue Instance;
	}
	internal sealed class MemoryResolver {
		internal static readonly MemoryResolver Instance;
		/// <summary>
		/// IntPtr != compares the raw handle or pointer values, for example a window handle from
		/// ConditionSet against IntPtr.Zero.
		/// </summary>
		internal static bool FreeDatabase(System.IntPtr versionList, System.IntPtr previousOutput)
		{
			return versionList != previousOutput;
		}
	}
	internal sealed class MemorySerializer {
		protected internal static readonly MemorySerializer Instance;
	}
	internal sealed class MemorySet {
		internal static readonly MemorySet Instance;
	}
	internal sealed class MemorySettings {
		protected internal static readonly MemorySettings Instance;
	}
	internal sealed class MemorySite {
		protected internal static readonly MemorySite Instance;
	}
	/// <summary>
	/// This type shares its simple name with System.IO.MemoryStream. Unqualified uses in this
	/// namespace bind to this class.
	/// </summary>
	internal sealed class MemoryStream {
		protected internal static readonly MemoryStream Instance;
	}
	internal sealed class MenuAttribute {
		internal static readonly MenuAttribute Instance;
	}
	internal sealed class MenuCollection {
		internal static readonly MenuCollection Instance;
	}
	internal sealed class MenuContext {
		protected internal static readonly MenuContext Instance;
	}
	internal sealed class MenuConverter {
		internal static readonly MenuConverter Instance;
	}
	internal sealed class MenuDesigner {
		internal static readonly MenuDesigner Instance;
	}
	internal sealed class MenuEditor {
		internal static readonly MenuEditor Instance;
	}
	internal sealed class MenuFactory {
		protected internal static readonly MenuFactory Instance;
		/// <summary>
		/// This removes a Move handler, and only when the same delegate instance that was added is
		/// passed.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Forms.Control versionList, System.EventHandler previousOutput)
		{
			versionList.Move -= previousOutput;
		}
	}
	internal sealed class MenuItemConverter {
		internal static readonly MenuItemConverter Instance;
		/// <summary>
		/// A negative input returns NaN, not an exception. For the vector (3, 4), Sqrt(9 + 16)
		/// gives the length 5.
		/// </summary>
		internal static double FreeDatabase(double versionList)
		{
			return System.Math.Sqrt(versionList);
		}
	}
	internal sealed class MenuItemFactory {
		protected internal static readonly MenuItemFactory Instance;
	}
	internal sealed class MenuItemLayout {
		protected internal static readonly MenuItemLayout Instance;
	}
	internal sealed class MenuItemList {
		protected internal static readonly MenuItemList Instance;
		/// <summary>
		/// Render draws the visual at its current layout, so an element that has not been measured
		/// and arranged comes out blank. The visual's offset within its parent also shifts it
		/// inside the bitmap.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Media.Imaging.RenderTargetBitmap versionList, System.Windows.Media.Visual previousOutput)
		{
			versionList.Render(previousOutput);
		}
	}
	internal sealed class MenuItemLoader {
		internal static readonly MenuItemLoader Instance;
		/// <summary>
		/// Format letters are case-sensitive: "MM" is month and "mm" is minutes, "HH" is the
		/// 24-hour clock and "hh" the 12-hour one. Names and separators come from the current
		/// culture.
		/// </summary>
		internal static string FreeDatabase(ref System.DateTime versionList, string previousOutput)
		{
			return versionList.ToString(previousOutput);
		}
	}
	internal sealed class MenuItemProvider {
		protected internal static readonly MenuItemProvider Instance;
		/// <summary>
		/// CaretIndex runs from 0 to Text.Length. With the text "abc" and the caret at the end, it
		/// is 3.
		/// </summary>
		internal static int FreeDatabase(System.Windows.Controls.TextBox versionList)
		{
			return versionList.CaretIndex;
		}
	}
	internal sealed class MenuItemQueue {
		protected internal static readonly MenuItemQueue Instance;
	}
	internal sealed class MenuItemSettings {
		protected internal static readonly MenuItemSettings Instance;
	}
	internal sealed class MenuItemSite {
		protected internal static readonly MenuItemSite Instance;
	}
	internal sealed class MenuItemToken {
		internal static readonly MenuItemToken Instance;
	}
	internal sealed class MenuItemType {
		internal static readonly MenuItemType Instance;
		internal static bool FreeDatabase(System.Windows.Input.Key versionList)
		{
			// IsKeyDown reads the keyboard state for the calling WPF thread. LeftShift and
			// RightShift are separate keys, so detecting Shift means checking both.
			return System.Windows.Input.Keyboard.IsKeyDown(versionList);
		}
	}
	internal sealed class MenuList {
		protected internal static readonly MenuList Instance;
		internal static void FreeDatabase(System.Windows.UIElement versionList)
		{
			// Focus succeeds only for an element that is focusable, visible and enabled. Its bool
			// result is discarded, so a failed call gives no sign.
			versionList.Focus();
		}
	}
	internal sealed class MenuLoader {
		internal static readonly MenuLoader Instance;
		/// <summary>
		/// Formatting uses the current culture, so 1234.5 with "N2" gives "1,234.50" under en-US
		/// but uses other separators elsewhere. "F0" rounds to a whole number.
		/// </summary>
		internal static string FreeDatabase(ref double versionList, string previousOutput)
		{
			return versionList.ToString(previousOutput);
		}
	}
	internal sealed class MenuResolver {
		protected internal static readonly MenuResolver Instance;
	}
	internal sealed class MenuService {
		protected internal static readonly MenuService Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, string previousOutput, System.Drawing.Font logDisposed, System.Drawing.Brush childLog, System.Drawing.RectangleF rootCaption, System.Drawing.StringFormat lockToken)
		{
			// The rectangle makes the text wrap and clip inside its bounds. The Trimming set by
			// DeviceQueue takes effect here when the text does not fit.
			versionList.DrawString(previousOutput, logDisposed, childLog, rootCaption, lockToken);
		}
	}
	internal sealed class MenuSite {
		protected internal static readonly MenuSite Instance;
	}
	internal sealed class MenuStack {
		protected internal static readonly MenuStack Instance;
		internal static void FreeDatabase(System.Drawing.Graphics versionList, System.Drawing.Pen previousOutput, int logDisposed, int childLog, int rootCaption, int lockToken)
		{
			// The outline is one pixel larger than the size given. (0, 0, 10, 10) with a 1-pixel
			// pen spans 11 pixels on each side, so width and height 9 keep it within a 10 by 10
			// area.
			versionList.DrawRectangle(previousOutput, logDisposed, childLog, rootCaption, lockToken);
		}
	}
	internal sealed class MenuTable {
		protected internal static readonly MenuTable Instance;
		internal static void FreeDatabase(System.Collections.Generic.List<TickRecord> versionList, TickRecord previousOutput)
		{
			// Records keep the order they were added in, and duplicates are allowed. ImageHelper
			// reads them back by that position.
			versionList.Add(previousOutput);
		}
	}
	internal sealed class MenuToken {
		internal static readonly MenuToken Instance;
		internal static System.Type FreeDatabase(string versionList)
		{
			// GetType returns null when the type cannot be found. Without an assembly-qualified
			// name it searches only the calling assembly and the core library.
			return System.Type.GetType(versionList);
		}
	}
	internal sealed class MenuType {
		protected internal static readonly MenuType Instance;
		internal static global::Model.Client.ToolStyle[] FreeDatabase(System.Threading.Tasks.Task<global::Model.Client.ToolStyle[]> versionList)
		{
			// Result blocks until the task completes and wraps a failure in AggregateException. If
			// the task needs the thread that is waiting here to finish, the wait never ends.
			return versionList.Result;
		}
	}
	internal sealed class MethodAttribute {
		protected internal static readonly MethodAttribute Instance;
		internal static System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush> FreeDatabase(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>> versionList, int previousOutput)
		{
			// The indexer returns a copy of the pair, but the Brush inside it is the same
			// reference that is stored in the list.
			return versionList[previousOutput];
		}
	}
	internal sealed class MethodCollection {
		internal static readonly MethodCollection Instance;
		internal static System.Windows.Media.SolidColorBrush FreeDatabase(System.Windows.Media.Color versionList)
		{
			// Each call creates a new unfrozen brush. Calling Freeze makes it unchangeable and
			// usable from other threads.
			return new System.Windows.Media.SolidColorBrush(versionList);
		}
	}
	internal sealed class MethodConverter {
		protected internal static readonly MethodConverter Instance;
	}
	internal sealed class MethodDesigner {
		protected internal static readonly MethodDesigner Instance;
	}
	internal sealed class MethodEditor {
		protected internal static readonly MethodEditor Instance;
	}
	/// <summary>
	/// This type shares its simple name with System.Reflection.MethodInfo. Inside Client.Chart,
	/// reflection code must qualify the framework type.
	/// </summary>
	internal sealed class MethodInfo {
		protected internal static readonly MethodInfo Instance;
		internal static System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat> FreeDatabase(System.Collections.Generic.List<System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat>> versionList, int previousOutput)
		{
			// The tuple returned is the stored reference. ConditionHelper replaces an entry by
			// writing a new tuple at the same index.
			return versionList[previousOutput];
		}
	}
	/// <summary>
	/// This type shares its simple name with System.Windows.Forms.MethodInvoker. Unqualified
	/// references in this namespace bind to this class, not to the delegate.
	/// </summary>
	internal sealed class MethodInvoker {
		internal static readonly MethodInvoker Instance;
	}
	internal sealed class MethodLoader {
		protected internal static readonly MethodLoader Instance;
	}
}
