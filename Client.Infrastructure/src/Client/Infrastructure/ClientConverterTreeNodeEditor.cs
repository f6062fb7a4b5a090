namespace Client.Infrastructure
{
	internal sealed class ClientConverterTreeNodeEditor
	{
		internal static string FreeComponent(string first, string second, string third, string fourth)
		{
			return string.Concat(first, second, third, fourth);
		}
	}
}
