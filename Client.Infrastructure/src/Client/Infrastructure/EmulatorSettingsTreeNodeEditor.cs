namespace Client.Infrastructure
{
	internal sealed class EmulatorSettingsTreeNodeEditor
	{
		internal static string FreeComponent(string first, string second)
		{
			return string.Concat(first, second);
		}
	}
}
