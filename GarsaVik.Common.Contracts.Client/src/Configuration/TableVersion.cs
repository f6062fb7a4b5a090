/*
 * Pairs a table name with a RowVersion as a data contract and defines equality on the name alone,
 * so two instances with the same name but different versions compare equal and hash alike.
 */
namespace GarsaVik.Common.Contracts.Client.Configuration
{
    using System;
    using global::System.Runtime.Serialization;

    [DataContract]
    public class TableVersion : IEquatable<TableVersion>
	{
		[DataMember]
		public string TableName { get; set; }

		[DataMember]
		public RowVersion Version { get; set; }

		public bool Equals(TableVersion other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Static object.Equals on strings compares ordinally and case-sensitively, and two
			// null names count as equal.
			return Equals(other.TableName, this.TableName);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as TableVersion);
		}

		public override int GetHashCode()
		{
			// A null name hashes to 0, which matches Equals treating null names as equal.
			return TableName != null ? TableName.GetHashCode() : 0;
		}

		public static bool operator ==(TableVersion left, TableVersion right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(TableVersion left, TableVersion right)
		{
			return !Equals(left, right);
		}
	}
}
