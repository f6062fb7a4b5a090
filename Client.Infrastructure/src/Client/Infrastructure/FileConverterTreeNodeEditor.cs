namespace Client.Infrastructure
{
	internal sealed class FileConverterTreeNodeEditor
	{
		internal static bool FreeComponent(string left, string right)
		{
			return left == right;
		}
	}
}
