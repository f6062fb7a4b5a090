/*
 * Keeps one static Enterprise Library Validator slot; it stays null until some code assigns it.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Client.Infrastructure
{
	internal sealed class TreeNodeFactoryTreeNodeEditor
	{
		internal static Validator versionList;
	}
}
