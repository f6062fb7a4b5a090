/*
 * Keeps one static predicate over AccountInfoShortOutputDTO; calling it before it is assigned
 * throws NullReferenceException.
 */
using System;
using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class LineTokenTreeNodeEditor
	{
		internal static Func<AccountInfoShortOutputDTO, bool> versionList;
	}
}
