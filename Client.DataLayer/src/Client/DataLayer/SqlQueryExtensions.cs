/*
 * Extension methods on IDbConnection that take the Sql text and QueryParams from a SqlQuery and
 * forward them to PaneLayout. FreeDatabase returns rows mapped to T, and ClearSymbol returns an
 * affected-row count. Failures are logged under "ExecuteReader" and then rethrown with a bare
 * throw, which keeps the original stack trace, so callers still see the exception.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;

namespace Client.DataLayer
{
	internal static class SqlQueryExtensions
	{
		private static readonly Logger Log = LogManager.GetCurrentClassLogger();

		public static IEnumerable<T> FreeDatabase<T>(this IDbConnection connection, SqlQuery query, IDbTransaction transaction = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
		{
			try
			{
				// The catch covers only this call, not any later enumeration of the returned
				// sequence by the caller.
				return PaneLayout.UncheckPage<T>(connection, query.Sql, query.QueryParams, transaction, buffered, commandTimeout, commandType);
			}
			catch (Exception e)
			{
				Log.Error("ExecuteReader", e);
				throw ;
			}
		}

		public static Int32 ClearSymbol(this IDbConnection connection, SqlQuery query, IDbTransaction transaction = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
		{
			try
			{
				// The buffered argument is not passed on to PaneLayout here.
				return PaneLayout.IncreaseXmlFile(connection, query.Sql, query.QueryParams, transaction, commandTimeout, commandType);
			}
			catch (Exception exception)
			{
				Log.Error("ExecuteReader", exception);
				throw ;
			}
		}
	}
}
