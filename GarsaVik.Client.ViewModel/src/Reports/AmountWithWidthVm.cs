/*
 * Holds a fraction Value and presents it both as a percentage and as a pair of star-sized grid
 * columns. Equality, hashing and ordering depend only on Value.
 */
using System;
using System.Windows;

namespace GarsaVik.Client.ViewModel.Reports
{
	public sealed class AmountWithWidthVm : ViewModelBase, IComparable
	{
		public AmountWithWidthVm()
		{
		}

		public double Value { get; set; }
		
		public string ValueString
		{
			get
			{
				// A Value of 0.257 gives "25.7%" here and "26%" from HtmlValueString; the number
				// is formatted with the current culture.
				return Convert.ToString(Math.Round(Value * 100, 2)) + '%';
			}			
		}
		
		public string HtmlValueString
		{
			get
			{
				return Convert.ToString(Math.Round(Value * 100)) + '%';
			}			
		}

		/// <summary>
		/// Column1 and Column2 split the width in the ratio Value : 1 - Value.
		/// </summary>
		public GridLength Column1
		{
			get { return new GridLength(Value, GridUnitType.Star); }
		}
		
		public GridLength Column2
		{
			get { return new GridLength(1-Value, GridUnitType.Star); }
		}

		public bool Equals(AmountWithWidthVm other)
		{
			if (ReferenceEquals(null, other)) return false;
			return Equals(Value, other.Value);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			return obj is AmountWithWidthVm && Equals((AmountWithWidthVm)obj);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public static bool operator == (AmountWithWidthVm left, AmountWithWidthVm right)
		{
			return Equals(left, right);
		}

		public static bool operator != (AmountWithWidthVm left, AmountWithWidthVm right)
		{
			return !Equals(left, right);
		}
		
		/// <summary>
		/// obj must be an AmountWithWidthVm, and the order ascends by Value.
		/// </summary>
		public int CompareTo(object obj)
		{
			var anotherValue = (AmountWithWidthVm)obj;
			if (anotherValue.Value<Value)
				return 1;
			if (anotherValue.Value>Value)
				return -1;
			return 0;
		}
	}
}
