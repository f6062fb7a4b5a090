/*
 * Wraps single property reads and writes on WPF and Windows Forms objects, plus one list slot
 * replacement, in static methods so each access becomes a plain call. Each class also exposes a
 * static Instance field; most create their instance eagerly, while those without an initializer
 * stay null. The helpers keep no state and need no call order, and each touches only the object
 * passed in.
 */
namespace Client.Chart {
	internal sealed class ConditionAttribute {
		#region declaration
		protected internal static readonly ConditionAttribute Instance;
		#endregion
	}
	sealed class ConditionContext {
		#region declaration
		protected internal static readonly ConditionContext Instance = new ConditionContext();
		#endregion
	}
	sealed class ConditionDesigner {
		#region declaration
		protected internal static readonly ConditionDesigner Instance = new ConditionDesigner();
		#endregion
	}
	internal sealed class ConditionDictionary {
		#region declaration
		protected internal static readonly ConditionDictionary Instance;
		#endregion
		internal static void FreeDatabase(System.Windows.Controls.TextBox versionList, int previousOutput)
		{
			versionList.CaretIndex = previousOutput;
		}
	}
	sealed class ConditionEditor {
		#region declaration
		internal static readonly ConditionEditor Instance = new ConditionEditor();
		#endregion
	}
	sealed class ConditionFactory {
		#region declaration
		protected internal static readonly ConditionFactory Instance = new ConditionFactory();
		#endregion
	}
	internal sealed class ConditionHelper {
		#region declaration
		protected internal static readonly ConditionHelper Instance;
		#endregion
		/// <summary>
		/// Replaces the tuple at that index in place, so Count does not change; the index must lie
		/// in 0..Count-1, or List&lt;T&gt; throws ArgumentOutOfRangeException.
		/// </summary>
		internal static void FreeDatabase(System.Collections.Generic.List<System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat>> versionList, int previousOutput, System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat> logDisposed)
		{
			versionList[previousOutput] = logDisposed;
		}
	}
	sealed class ConditionInfo {
		#region declaration
		internal static readonly ConditionInfo Instance = new ConditionInfo();
		#endregion
		/// <summary>
		/// Rect is a struct, so ref lets the caller's rectangle see the new height; a by-value copy
		/// would be changed and discarded. WPF rejects a negative height and any change to
		/// Rect.Empty with exceptions.
		/// </summary>
		internal static void FreeDatabase(ref System.Windows.Rect versionList, double previousOutput)
		{
			versionList.Height = previousOutput;
		}
	}
	internal sealed class ConditionList {
		#region declaration
		protected internal static readonly ConditionList Instance;
		#endregion
	}
	sealed class ConditionLoader {
		#region declaration
		protected internal static readonly ConditionLoader Instance = new ConditionLoader();
		#endregion
	}
	sealed class ConditionManager {
		#region declaration
		protected internal static readonly ConditionManager Instance = new ConditionManager();
		#endregion
	}
	sealed class ConditionProvider {
		#region declaration
		protected internal static readonly ConditionProvider Instance = new ConditionProvider();
		#endregion
		/// <summary>
		/// The brush is set as a local value, which takes precedence over values supplied by styles
		/// or inheritance.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Controls.Control versionList, System.Windows.Media.Brush previousOutput)
		{
			versionList.Foreground = previousOutput;
		}
	}
	sealed class ConditionQueue {
		#region declaration
		protected internal static readonly ConditionQueue Instance = new ConditionQueue();
		#endregion
	}
	sealed class ConditionResolver {
		#region declaration
		protected internal static readonly ConditionResolver Instance = new ConditionResolver();
		#endregion
	}
	sealed class ConditionSet {
		#region declaration
		protected internal static readonly ConditionSet Instance = new ConditionSet();
		#endregion
		/// <summary>
		/// Reading Handle makes Windows Forms create the native window if none exists yet, so this
		/// call can build the control's Win32 window.
		/// </summary>
		internal static System.IntPtr FreeDatabase(System.Windows.Forms.Control versionList)
		{
			return versionList.Handle;
		}
	}
	sealed class ConditionStack {
		#region declaration
		protected internal static readonly ConditionStack Instance = new ConditionStack();
		#endregion
		/// <summary>
		/// ShowActivated only matters when the window is first shown, so this must run before Show
		/// or ShowDialog to have an effect.
		/// </summary>
		internal static void FreeDatabase(System.Windows.Window versionList, bool previousOutput)
		{
			versionList.ShowActivated = previousOutput;
		}
	}
	sealed class ConditionTable {
		#region declaration
		protected internal static readonly ConditionTable Instance = new ConditionTable();
		#endregion
	}
	sealed class ConditionToken {
		#region declaration
		protected internal static readonly ConditionToken Instance = new ConditionToken();
		#endregion
		/// <summary>
		/// DesiredSize is set by the last Measure pass; before the element is measured it reads as
		/// zero by zero.
		/// </summary>
		internal static System.Windows.Size FreeDatabase(System.Windows.UIElement versionList)
		{
			return versionList.DesiredSize;
		}
	}
	sealed class ConditionTree {
		#region declaration
		internal static readonly ConditionTree Instance = new ConditionTree();
		#endregion
		/// <summary>
		/// The struct is passed by ref, so its height is read in place without copying the whole
		/// rectangle.
		/// </summary>
		internal static int FreeDatabase(ref System.Windows.Int32Rect versionList)
		{
			return versionList.Height;
		}
	}
}
