/*
 * Returns the runtime type handle of RestSharp's Method type without needing an instance.
 */
using System;
using RestSharp;

namespace Client.Infrastructure
{
	internal sealed class ReferenceContextTreeNodeEditor
	{
		internal static RuntimeTypeHandle FreeComponent()
		{
			return typeof(Method).TypeHandle;
		}
	}
}
