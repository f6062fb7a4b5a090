/*
 * Declares many small sealed internal classes, each holding a static readonly field of its own
 * type named versionList that nothing here assigns. Some classes also offer one static method,
 * always named FreeDatabase, that passes its arguments to a single .NET call and returns that
 * call's result. The methods share no state and never read the static fields. In every method with
 * parameters the first parameter is also named versionList, so inside the body it hides the
 * class's static field. The wrapped calls cover WPF elements and geometry, System.Drawing, Windows
 * Forms text measuring, arrays, lists, delegates and encodings, so every exception and threading
 * rule comes straight from the called API.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Forms;

namespace Client.Chart {
    #region ToolboxStream
    /// <summary>
    /// None of these classes has a constructor or other members, and each field's initializer or
    /// static constructor would have to be inside its own class. So versionList is never assigned
    /// and always stays null.
    /// </summary>
    internal sealed class ToolboxStream {
        /// <summary>
        /// Because the class is sealed, no subclass can use the protected part, so protected
        /// internal gives the same reach here as internal.
        /// </summary>
        protected internal static readonly ToolboxStream versionList;
    }
    #endregion
    #region ToolboxTable
    /// <summary>
    /// Same shape as above: versionList has no initializer and no static constructor, so it always
    /// reads as null.
    /// </summary>
    internal sealed class ToolboxTable {
        internal static readonly ToolboxTable versionList;
        /// <summary>
        /// Returns the Guid held by the nullable argument. If the argument has no value,
        /// Nullable&lt;T&gt;.Value throws InvalidOperationException. Passing by ref only avoids a
        /// copy, since nothing is written back, but the caller must still pass an assignable
        /// variable rather than a literal or expression.
        /// </summary>
        internal static System.Guid FreeDatabase(ref System.Guid? versionList)
        {
            return versionList.Value;
        }
    }
    #endregion
    #region ToolboxType
    internal sealed class ToolboxType {
        internal static readonly ToolboxType versionList;
    }
    #endregion
    #region TreeNodeAttribute
    /// <summary>
    /// Same shape: versionList always stays null.
    /// </summary>
    internal sealed class TreeNodeAttribute {
        protected internal static readonly TreeNodeAttribute versionList;
    }
    #endregion
    #region TreeNodeCollection
    internal sealed class TreeNodeCollection {
        internal static readonly TreeNodeCollection versionList;
        /// <summary>
        /// Returns the alpha channel of the color, from 0 (fully transparent) to 255 (opaque). For
        /// example, Color.FromArgb(128, 255, 0, 0) gives 128. The ref parameter is read only and is
        /// never changed.
        /// </summary>
        internal static byte FreeDatabase(ref System.Drawing.Color versionList)
        {
            return versionList.A;
        }
    }
    #endregion
    #region TreeNodeConverter
    internal sealed class TreeNodeConverter {
        protected internal static readonly TreeNodeConverter versionList;
    }
    #endregion
    #region TreeNodeDictionary
    internal sealed class TreeNodeDictionary {
        protected internal static readonly TreeNodeDictionary versionList;
    }
    #endregion
    #region TreeNodeFactory
    internal sealed class TreeNodeFactory {
        protected internal static readonly TreeNodeFactory versionList;
    }
    #endregion
    #region TreeNodeInvoker
    internal sealed class TreeNodeInvoker {
        protected internal static readonly TreeNodeInvoker versionList;
    }
    #endregion
    #region TreeNodeList
    internal sealed class TreeNodeList {
        protected internal static readonly TreeNodeList versionList;
    }
    #endregion
    #region TreeNodeLoader
    internal sealed class TreeNodeLoader {
        protected internal static readonly TreeNodeLoader versionList;
    }
    #endregion
    #region TreeNodeQueue
    internal sealed class TreeNodeQueue {
        protected internal static readonly TreeNodeQueue versionList;
        /// <summary>
        /// Enables or disables the element. Setting a WPF dependency property from a thread other
        /// than the one that owns the element throws InvalidOperationException, so callers must be
        /// on the element's dispatcher thread.
        /// </summary>
        internal static void FreeDatabase(System.Windows.UIElement versionList, bool previousOutput)
        {
            versionList.IsEnabled = previousOutput;
        }
    }
    #endregion
    #region TreeNodeResolver
    internal sealed class TreeNodeResolver {
        internal static readonly TreeNodeResolver versionList;
        /// <summary>
        /// This is the only method that writes through its ref parameter. It replaces the caller's
        /// Point with a new one, so passing 3 and 4 leaves the caller's variable at X=3, Y=4,
        /// whatever it held before.
        /// </summary>
        internal static void FreeDatabase(ref System.Windows.Point versionList, double previousOutput, double logDisposed)
        {
            versionList = new System.Windows.Point(previousOutput, logDisposed);
        }
    }
    #endregion
    #region TreeNodeSerializer
    internal sealed class TreeNodeSerializer {
        protected internal static readonly TreeNodeSerializer versionList;
    }
    #endregion
    #region TreeNodeService
    internal sealed class TreeNodeService {
        internal static readonly TreeNodeService versionList;
        /// <summary>
        /// WPF Rect.Contains includes the edges. For Rect(0,0,10,10), the point (10,10) gives true
        /// and (10.1,5) gives false. An empty Rect contains no point.
        /// </summary>
        internal static bool FreeDatabase(ref System.Windows.Rect versionList, System.Windows.Point previousOutput)
        {
            return versionList.Contains(previousOutput);
        }
    }
    #endregion
    #region TreeNodeSettings
    internal sealed class TreeNodeSettings {
        internal static readonly TreeNodeSettings versionList;
    }
    #endregion
    #region VectorConverter
    /// <summary>
    /// Same shape: versionList always stays null.
    /// </summary>
    internal sealed class VectorConverter {
        internal static readonly VectorConverter versionList;
        /// <summary>
        /// Returns the dispatcher of the calling thread and creates one if that thread has none.
        /// Called from a worker thread, it therefore does not return the UI thread's dispatcher.
        /// </summary>
        internal static System.Windows.Threading.Dispatcher FreeDatabase()
        {
            return System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }
    }
    #endregion
    #region VectorDictionary
    internal sealed class VectorDictionary {
        internal static readonly VectorDictionary versionList;
    }
    #endregion
    #region VectorEditor
    internal sealed class VectorEditor {
        protected internal static readonly VectorEditor versionList;
    }
    #endregion
    #region VectorEventArgs
    internal sealed class VectorEventArgs {
        internal static readonly VectorEventArgs versionList;
    }
    #endregion
    #region VectorInfo
    internal sealed class VectorInfo {
        internal static readonly VectorInfo versionList;
    }
    #endregion
    #region VectorLoader
    internal sealed class VectorLoader {
        protected internal static readonly VectorLoader versionList;
    }
    #endregion
    #region VectorManager
    internal sealed class VectorManager {
        protected internal static readonly VectorManager versionList;
    }
    #endregion
    #region VectorSerializer
    internal sealed class VectorSerializer {
        internal static readonly VectorSerializer versionList;
        /// <summary>
        /// Returns the calendar year of the date, from 1 to 9999. For example, a DateTime for the
        /// year 2000 gives 2000.
        /// </summary>
        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Year;
        }
    }
    #endregion
    #region VectorSet
    internal sealed class VectorSet {
        internal static readonly VectorSet versionList;
    }
    #endregion
    #region VectorStream
    internal sealed class VectorStream {
        protected internal static readonly VectorStream versionList;
        /// <summary>
        /// Decodes every byte of the array with the given encoding. An empty array gives an empty
        /// string, a null array throws ArgumentNullException, and invalid byte sequences are
        /// handled by the encoding's decoder fallback.
        /// </summary>
        internal static string FreeDatabase(System.Text.Encoding versionList, byte[] previousOutput)
        {
            return versionList.GetString(previousOutput);
        }
    }
    #endregion
    #region VectorType
    internal sealed class VectorType {
        internal static readonly VectorType versionList;
        /// <summary>
        /// The returned Graphics draws onto the image and is not disposed here, so disposing it
        /// falls to the caller. GDI+ throws for images with an indexed pixel format.
        /// </summary>
        internal static System.Drawing.Graphics FreeDatabase(System.Drawing.Image versionList)
        {
            return System.Drawing.Graphics.FromImage(versionList);
        }
    }
    #endregion
    #region ViewDesigner
    /// <summary>
    /// Same shape: versionList always stays null.
    /// </summary>
    internal sealed class ViewDesigner {
        internal static readonly ViewDesigner versionList;
        /// <summary>
        /// Copies the first logDisposed elements from index 0 of the source into index 0 of the
        /// target. With logDisposed = 3, elements 0 to 2 are copied. A count larger than either
        /// array's length throws ArgumentException.
        /// </summary>
        internal static void FreeDatabase(System.Array versionList, System.Array previousOutput, int logDisposed)
        {
            System.Array.Copy(versionList, previousOutput, logDisposed);
        }
    }
    #endregion
    #region ViewDictionary
    internal sealed class ViewDictionary {
        internal static readonly ViewDictionary versionList;
    }
    #endregion
    #region ViewEventArgs
    internal sealed class ViewEventArgs {
        internal static readonly ViewEventArgs versionList;
        /// <summary>
        /// Returns the rectangle's height. For Rect.Empty, WPF reports negative infinity, so
        /// callers doing arithmetic on this value may need to test for an empty Rect first.
        /// </summary>
        internal static double FreeDatabase(ref System.Windows.Rect versionList)
        {
            return versionList.Height;
        }
    }
    #endregion
    #region ViewFactory
    internal sealed class ViewFactory {
        protected internal static readonly ViewFactory versionList;
        /// <summary>
        /// Returns how many tuples the list holds. A null list throws NullReferenceException.
        /// </summary>
        internal static int FreeDatabase(System.Collections.Generic.List<System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat>> versionList)
        {
            return versionList.Count;
        }
    }
    #endregion
    #region ViewHelper
    internal sealed class ViewHelper {
        internal static readonly ViewHelper versionList;
        /// <summary>
        /// Returns a delegate whose invocation list runs the first delegate's targets, then the
        /// second's. If either argument is null the other is returned, and if both are null the
        /// result is null. Delegates of different types throw ArgumentException.
        /// </summary>
        internal static System.Delegate FreeDatabase(System.Delegate versionList, System.Delegate previousOutput)
        {
            return System.Delegate.Combine(versionList, previousOutput);
        }
    }
    #endregion
    #region ViewLayout
    internal sealed class ViewLayout {
        internal static readonly ViewLayout versionList;
        /// <summary>
        /// Builds the event arguments for a property change. WPF bindings treat a null or empty
        /// name as meaning every property changed.
        /// </summary>
        internal static System.ComponentModel.PropertyChangedEventArgs FreeDatabase(string versionList)
        {
            return new System.ComponentModel.PropertyChangedEventArgs(versionList);
        }
    }
    #endregion
    #region ViewList
    internal sealed class ViewList {
        protected internal static readonly ViewList versionList;
    }
    #endregion
    #region ViewProvider
    internal sealed class ViewProvider {
        protected internal static readonly ViewProvider versionList;
        /// <summary>
        /// Returns the type's full name together with its assembly's display name, a form that
        /// Type.GetType can resolve. It is null for types such as generic type parameters.
        /// </summary>
        internal static string FreeDatabase(System.Type versionList)
        {
            return versionList.AssemblyQualifiedName;
        }
    }
    #endregion
    #region ViewResolver
    internal sealed class ViewResolver {
        protected internal static readonly ViewResolver versionList;
        /// <summary>
        /// Unlike ViewDesigner, the third argument here is the starting index in the target, not a
        /// count, and the whole source is copied. For example, a 3-element source with index 2
        /// writes target[2] to target[4], so the target needs at least 5 elements.
        /// </summary>
        internal static void FreeDatabase(System.Array versionList, System.Array previousOutput, int logDisposed)
        {
            versionList.CopyTo(previousOutput, logDisposed);
        }
    }
    #endregion
    #region ViewSite
    internal sealed class ViewSite {
        internal static readonly ViewSite versionList;
    }
    #endregion
    #region ViewTable
    internal sealed class ViewTable {
        protected internal static readonly ViewTable versionList;
        /// <summary>
        /// Sets whether the element can take keyboard focus. The same owning-thread rule applies as
        /// for IsEnabled above.
        /// </summary>
        internal static void FreeDatabase(System.Windows.UIElement versionList, bool previousOutput)
        {
            versionList.Focusable = previousOutput;
        }
    }
    #endregion
    #region ViewToken
    internal sealed class ViewToken {
        internal static readonly ViewToken versionList;
    }
    #endregion
    #region ViewTree
    internal sealed class ViewTree {
        internal static readonly ViewTree versionList;
    }
    #endregion
    #region WindowAttribute
    /// <summary>
    /// Same shape: versionList always stays null.
    /// </summary>
    internal sealed class WindowAttribute {
        protected internal static readonly WindowAttribute versionList;
    }
    #endregion
    #region WindowEditor
    internal sealed class WindowEditor {
        protected internal static readonly WindowEditor versionList;
    }
    #endregion
    #region WindowFactory
    internal sealed class WindowFactory {
        internal static readonly WindowFactory versionList;
    }
    #endregion
    #region WindowInfo
    internal sealed class WindowInfo {
        internal static readonly WindowInfo versionList;
    }
    #endregion
    #region WindowLoader
    internal sealed class WindowLoader {
        protected internal static readonly WindowLoader versionList;
        /// <summary>
        /// Replaces the control's content with any object. UI elements are shown directly, and
        /// other objects are shown through templates or their text form. The owning-thread rule
        /// applies here too.
        /// </summary>
        internal static void FreeDatabase(System.Windows.Controls.ContentControl versionList, object previousOutput)
        {
            versionList.Content = previousOutput;
        }
    }
    #endregion
    #region WindowSet
    internal sealed class WindowSet {
        internal static readonly WindowSet versionList;
    }
    #endregion
    #region WindowSite
    internal sealed class WindowSite {
        protected internal static readonly WindowSite versionList;
    }
    #endregion
    #region WindowStream
    internal sealed class WindowStream {
        protected internal static readonly WindowStream versionList;
        /// <summary>
        /// WPF accepts double.NaN here to mean automatic width. A negative value or positive
        /// infinity throws ArgumentException.
        /// </summary>
        internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
        {
            versionList.Width = previousOutput;
        }
    }
    #endregion
    #region WindowToken
    internal sealed class WindowToken {
        internal static readonly WindowToken versionList;
    }
    #endregion
    #region WindowType
    internal sealed class WindowType {
        protected internal static readonly WindowType versionList;
    }
    #endregion
    #region XmlFileAttribute
    /// <summary>
    /// Same shape: versionList always stays null.
    /// </summary>
    internal sealed class XmlFileAttribute {
        internal static readonly XmlFileAttribute versionList;
    }
    #endregion
    #region XmlFileDesigner
    internal sealed class XmlFileDesigner {
        internal static readonly XmlFileDesigner versionList;
    }
    #endregion
    #region XmlFileLayout
    internal sealed class XmlFileLayout {
        protected internal static readonly XmlFileLayout versionList;
        /// <summary>
        /// Removes the item at the given index and shifts every later item down by one. An index
        /// below 0 or at or beyond Count throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void FreeDatabase(System.Collections.Generic.List<TickRecord> versionList, int previousOutput)
        {
            versionList.RemoveAt(previousOutput);
        }
    }
    #endregion
    #region XmlFileLoader
    internal sealed class XmlFileLoader {
        protected internal static readonly XmlFileLoader versionList;
    }
    #endregion
    #region XmlFileManager
    internal sealed class XmlFileManager {
        internal static readonly XmlFileManager versionList;
        /// <summary>
        /// Measures the text as a single line with GDI, using the given font. The result is in
        /// pixels, and an empty string gives Size.Empty.
        /// </summary>
        internal static System.Drawing.Size FreeDatabase(string versionList, System.Drawing.Font previousOutput)
        {
            return System.Windows.Forms.TextRenderer.MeasureText(versionList, previousOutput);
        }
    }
    #endregion
    #region XmlFileQueue
    internal sealed class XmlFileQueue {
        internal static readonly XmlFileQueue versionList;
    }
    #endregion
    #region XmlFileScope
    internal sealed class XmlFileScope {
        internal static readonly XmlFileScope versionList;
    }
    #endregion
    #region XmlFileSite
    internal sealed class XmlFileSite {
        protected internal static readonly XmlFileSite versionList;
    }
    #endregion
    #region XmlFileStream
    internal sealed class XmlFileStream {
        protected internal static readonly XmlFileStream versionList;
        /// <summary>
        /// Overwrites the entry at the given index. Because the list indexer only replaces items,
        /// the index must be below Count, so the list cannot grow this way.
        /// </summary>
        internal static void FreeDatabase(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>> versionList, int previousOutput, System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush> logDisposed)
        {
            versionList[previousOutput] = logDisposed;
        }
    }
    #endregion
    #region XmlFileTable
    internal sealed class XmlFileTable {
        protected internal static readonly XmlFileTable versionList;
    }
    #endregion
    #region XmlFileToken
    internal sealed class XmlFileToken {
        internal static readonly XmlFileToken versionList;
        /// <summary>
        /// Returns true only for negative infinity. NaN, positive infinity and every finite value
        /// give false, so for example -1e38f gives false.
        /// </summary>
        internal static bool FreeDatabase(float versionList)
        {
            return float.IsNegativeInfinity(versionList);
        }
    }
    #endregion
    #region XmlFileTree
    internal sealed class XmlFileTree {
        protected internal static readonly XmlFileTree versionList;
    }
    #endregion
}
