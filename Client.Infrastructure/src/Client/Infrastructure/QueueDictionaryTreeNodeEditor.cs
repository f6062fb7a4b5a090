/*
 * Keeps one static DateTimeRangeDto array slot; it stays null until some code assigns it.
 */
using Proxy.Api.Bars.DTO;

namespace Client.Infrastructure
{
	internal sealed class QueueDictionaryTreeNodeEditor
	{
		internal static DateTimeRangeDto[] versionList;
	}
}
