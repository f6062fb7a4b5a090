/*
 * Keeps one static IList of Bar items; it stays null until some code assigns it.
 */
using System.Collections.Generic;
using GarsaVik.Model.Client.MarketData;

namespace Client.Infrastructure
{
	internal sealed class TemplateHelperTreeNodeEditor
	{
		internal static IList<Bar> versionList;
	}
}
