/*
 * Builds one SqlQuery from a fixed statement text with no parameters at all.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class FormContext
	{
		public FormContext()
		{
		}

		public SqlQuery FreeComponent()
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(5546));
		}
	}
}
