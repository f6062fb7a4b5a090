/*
 * Immutable, serializable pair of a grid column name and a sort direction, compared by value on
 * both fields.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GarsaVik.Client.Contracts.Settings.Models
{
    [DataContract]
	public struct GridSortInfo
	{
		[DataMember]
		public readonly string FieldName;

		[DataMember]
		public readonly ListSortDirection SortDirection;

		public GridSortInfo(string fieldName, ListSortDirection sortDirection)
		{
			FieldName = fieldName;
			SortDirection = sortDirection;
		}

		/// <summary>
		/// String == is ordinal, so field names that differ only in case are unequal.
		/// </summary>
		public static bool operator ==(GridSortInfo left, GridSortInfo right)
		{
			return left.FieldName == right.FieldName && left.SortDirection == right.SortDirection;
		}

		public static bool operator !=(GridSortInfo left, GridSortInfo right)
		{
			return !(left == right);
		}

		internal static bool FreeComponent(GridSortInfo left, GridSortInfo right)
		{
			return left == right;
		}

		public bool ClearSymbol(GridSortInfo other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			return obj is GridSortInfo && ClearSymbol((GridSortInfo)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying the name hash by 397 before the XOR with the direction spreads the
				// two fields, and values equal under == still hash alike.
				return (FieldName.GetHashCode() * 397) ^ SortDirection.GetHashCode();
			}
		}
	}
}
