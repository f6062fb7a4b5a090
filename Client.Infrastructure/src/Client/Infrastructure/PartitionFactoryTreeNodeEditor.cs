/*
 * Keeps one static predicate over InstrumentTradeConditions; it stays null until some code assigns
 * it.
 */
using System;
using Model.Client;

namespace Client.Infrastructure
{
	internal sealed class PartitionFactoryTreeNodeEditor
	{
		internal static Func<InstrumentTradeConditions, bool> versionList;
	}
}
