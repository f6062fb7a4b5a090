/*
 * Joins the string forms of two objects; a null argument adds nothing, so null and 5 give "5".
 */
namespace Client.Infrastructure {
	internal sealed class ProcessQueueTreeNodeEditor
	{
		internal static string FreeComponent(object first, object second)
		{
			return string.Concat(new object[]
			{
				first,
				second
			});
		}
	}
}
