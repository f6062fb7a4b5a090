/*
 * Builds account-scoped SqlQuery objects for positions. There is one fixed query and two paged
 * variants; the paged variants assemble their statement text on each call, then bind the account
 * id.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class PositionPageQueries
	{
		public PositionPageQueries()
		{
		}

		public SqlQuery FreeComponent(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(8198), new AccountIdParameters<Guid>(id));
		}

		public SqlQuery FreeDatabase(Guid id, int start, int count, string orderBy, string condition)
		{
			// DirectoryEventArgsTreeNodeEditor completes the template with orderBy, start, count
			// and condition, in that order. Only the account id is a bound parameter, so orderBy
			// and condition enter the statement text exactly as given.
			string template = PackageEditorTreeNodeEditor.FreeDatabase(8315);
			object[] args = new object[4];
			args[0] = orderBy;
			args[1] = start;
			args[2] = count;
			args[3] = condition;
			return new SqlQuery(DirectoryEventArgsTreeNodeEditor.FreeDatabase(template, args), new AccountIdParameters<Guid>(id));
		}

		public SqlQuery ClearSymbol(Guid id, int start, int count, string orderBy, string condition)
		{
			string template = PackageEditorTreeNodeEditor.FreeDatabase(8549);
			object[] args = new object[4];
			args[0] = orderBy;
			args[1] = start;
			args[2] = count;
			args[3] = condition;
			return new SqlQuery(DirectoryEventArgsTreeNodeEditor.FreeDatabase(template, args), new AccountIdParameters<Guid>(id));
		}
	}
}
