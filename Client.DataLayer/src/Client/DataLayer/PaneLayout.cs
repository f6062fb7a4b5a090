using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Dapper;

/// <summary>
/// The query helpers under their obfuscated name: each member hands on to Dapper's SqlMapper.
/// </summary>
public static class PaneLayout
{
    public static IEnumerable<T> UncheckPage<T>(IDbConnection cnn, string sql, object param, IDbTransaction transaction, bool buffered, int? commandTimeout, CommandType? commandType)
    {
        return SqlMapper.Query<T>(cnn, sql, param, transaction, buffered, commandTimeout, commandType);
    }

    public static IEnumerable<TReturn> UncheckPage<TFirst, TSecond, TReturn>(IDbConnection cnn, string sql, Func<TFirst, TSecond, TReturn> map, object param, IDbTransaction transaction, bool buffered, string splitOn, int? commandTimeout, CommandType? commandType)
    {
        return SqlMapper.Query<TFirst, TSecond, TReturn>(cnn, sql, map, param, transaction, buffered, splitOn, commandTimeout, commandType);
    }

    public static int IncreaseXmlFile(IDbConnection cnn, string sql, object param, IDbTransaction transaction, int? commandTimeout, CommandType? commandType)
    {
        return SqlMapper.Execute(cnn, sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Maps a type's columns to its constructor and members.
    /// </summary>
    public interface ITypeMap
    {
    }

    /// <summary>
    /// Where one column goes: a property, a field or a constructor parameter.
    /// </summary>
    public interface IMemberMap
    {
    }

    public sealed class SimpleMemberMap : IMemberMap
    {
        private readonly string columnName;
        private readonly MemberInfo member;
        private readonly ParameterInfo parameter;

        public SimpleMemberMap(string columnName, PropertyInfo property)
        {
            this.columnName = columnName;
            member = property;
        }

        public SimpleMemberMap(string columnName, FieldInfo field)
        {
            this.columnName = columnName;
            member = field;
        }

        public SimpleMemberMap(string columnName, ParameterInfo parameter)
        {
            this.columnName = columnName;
            this.parameter = parameter;
        }
    }
}
