namespace Client.Infrastructure
{
	internal sealed class ConfigTableTreeNodeEditor
	{
		internal static string FreeComponent(object first, object second, object third)
		{
			// Null arguments are treated as empty strings.
			return string.Concat(first, second, third);
		}
	}
}
