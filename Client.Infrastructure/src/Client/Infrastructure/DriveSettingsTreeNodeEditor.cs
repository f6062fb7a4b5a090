using System;

namespace Client.Infrastructure
{
	internal sealed class DriveSettingsTreeNodeEditor
	{
		internal static bool FreeComponent(Guid left, Guid right)
		{
			return left != right;
		}
	}
}
