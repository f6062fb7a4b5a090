/*
 * Plain event data holding two tab indices, set once in the constructor and read-only afterwards.
 */
using System;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events
{
	public class ExTabOrderChangedEventArgs : EventArgs
	{
		#region Properties

			#region Index1

		public int Index1 { get; private set; }

			#endregion

			#region Index2

		public int Index2 { get; private set; }

			#endregion

		#endregion

		#region Constructors

		public ExTabOrderChangedEventArgs(int i1, int i2)
		{
			Index1 = i1;
			Index2 = i2;
		}

		#endregion
	}
}
