/*
 * Casts an object to AggregateException, giving null when the value is null or of any other type.
 */
using System;

namespace Client.Infrastructure {
	internal sealed class TextFileTreeNodeEditor
	{
		internal static AggregateException FreeComponent(object value)
		{
			return value as AggregateException;
		}
	}
}
