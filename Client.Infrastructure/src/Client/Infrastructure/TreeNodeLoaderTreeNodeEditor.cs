/*
 * Casts an object to ServerException and returns null when the value is null or of any other type.
 */
using GarsaVik.Model.Exceptions;

namespace Client.Infrastructure
{
	internal sealed class TreeNodeLoaderTreeNodeEditor
	{
		internal static ServerException FreeComponent(object value)
		{
			return value as ServerException;
		}
	}
}
