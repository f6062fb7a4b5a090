/*
 * Loads custom cursor files from application resources on first access and caches each one in a
 * static field. A missing resource or a load failure falls back to the standard Arrow cursor, and
 * that fallback is cached as well, so a failed cursor is never reloaded.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;

namespace SendReport
{
	public static class Cursors
	{
		#region Constants

		private const string BasePath = "/Client.LayoutControls;component/Themes/Cursors/";

		#endregion

		#region Variables

		private static Cursor _closedHand;
		private static Cursor _openHand;
		private static Cursor _sizeVertical;
		private static Cursor _sizeHorizontal;

		#endregion

		#region Properties

		public static Cursor ClosedHand
		{
			get { return _closedHand ?? (_closedHand = GetCursor("closed-hand.cur")); }
		}

		public static Cursor OpenHand
		{
			get { return _openHand ?? (_openHand = GetCursor("open-hand.cur")); }
		}

		public static Cursor SizeVertical
		{
			get { return _sizeVertical ?? (_sizeVertical = GetCursor("size-vertical.cur")); }
		}

		public static Cursor SizeHorizontal
		{
			get { return _sizeHorizontal ?? (_sizeHorizontal = GetCursor("size-horizontal.cur")); }
		}

		#endregion

		#region Methods

		private static Cursor GetCursor(string name)
		{
			try
			{
				// The relative URI is BasePath plus the file name.
				StreamResourceInfo info = Application.GetResourceStream(new Uri(BasePath + name, UriKind.Relative));

				return info != null ? new Cursor(info.Stream) : System.Windows.Input.Cursors.Arrow;
			}
			catch (Exception)
			{
				return System.Windows.Input.Cursors.Arrow;
			}
		}

		#endregion
	}
}
