// Proxies that only this part calls, beside the Common.UI ones of part 015.
namespace Common.UI
{
	#region ActionAttributeClientScope function

	internal sealed class ActionAttributeClientScope
	{
		#region Main
		internal static readonly ActionAttributeClientScope versionList;

		internal static void FreeComponent(ref System.Windows.Point versionList, System.Windows.Size previousOutput, System.Windows.Rect logDisposed)
		{
			PositionClamper.Clamp(ref versionList, previousOutput, logDisposed);
		}

		#endregion
	}

	#endregion

	#region ControlLoaderClientScope function

	internal sealed class ControlLoaderClientScope
	{
		#region Main
		internal static readonly ControlLoaderClientScope versionList;

		internal static ActivityResolverClientScope ClearSymbol(string versionList, string previousOutput, long logDisposed, long inspectAssistant, System.DateTime reduceSolution, System.DateTime freeOptions)
		{
			return (ActivityResolverClientScope)FileDialogFactory.CreateOverwriteConfirmation(versionList, previousOutput, logDisposed, inspectAssistant, reduceSolution, freeOptions);
		}

		#endregion
	}

	#endregion

	/// <summary>
	/// A text as a message box (DialogFactory.CreateMessage).
	/// </summary>
	internal static class MessageBoxExtensions
	{
		public static PaneSetClientScope ToMessageBox(this string text, GarsaVik.Model.Client.Login.Enums.MessageType type, bool autoClosing)
		{
			return DialogFactory.CreateMessage(text, type, autoClosing);
		}
	}
}
