/*
 * Returns the length of a DateTimeRangeDto array as nuint; a null array throws
 * NullReferenceException.
 */
using System;
using Proxy.Api.Bars.DTO;

namespace Client.Infrastructure {
	internal sealed class ServerConverterTreeNodeEditor
	{
		internal static nuint FreeComponent(DateTimeRangeDto[] items)
		{
			return (nuint)items.Length;
		}
	}
}
