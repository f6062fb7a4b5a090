/*
 * Wraps a decimal price together with a composite format string and caches the formatted text, so
 * ToString returns the cached text instead of formatting on each call. Setting either the number
 * (ShowResource) or the format (SplitAddin) refreshes the cache. The number alone drives equality,
 * hashing, descending ordering and the decimal and double conversions.
 */
using System;

namespace Client.Contracts
{
	public sealed class FormattedPrice : IComparable, IConvertible
	{
		private decimal Number;

		/// <summary>
		/// Cached result of formatting Number with _fullPrice; ToString returns it as is.
		/// </summary>
		private string FormattedNumberValue;
		private string _fullPrice;

		/// <summary>
		/// Implicit conversion hands out the raw decimal, ignoring the format and HideZero.
		/// </summary>
		public static implicit operator decimal(FormattedPrice stack)
		{
			return stack.Number;
		}


		public static explicit operator double(FormattedPrice stack)
		{
			return (double)stack.Number;
		}

		/// <summary>
		/// The number is set before the format, so its setter skips formatting while _fullPrice is
		/// still null, and the format setter then builds the text once. With the default empty
		/// format the cached text is empty; with "{0:N2}" and 1234.5 it is 1234.50 with the current
		/// culture's group separator.
		/// </summary>
		public FormattedPrice(decimal value, string format = "", bool hideZero = false)
		{
			ShowResource = value;
			SplitAddin = format;
			HideZero = hideZero;
		}

		public decimal ShowResource
		{
			get
			{
				return Number;
			}
			set
			{
				Number = value;

				if (_fullPrice != null)
				{
					FormattedNumberValue = String.Format(_fullPrice, Number);
				}
			}
		}

		public string SplitAddin
		{
			private get
			{
				return _fullPrice;
			}
			set
			{
				_fullPrice = value;
				FormattedNumberValue = String.Format(_fullPrice, Number);
			}
		}

		public bool HideZero { get; set; }

		/// <summary>
		/// When HideZero is true the result is empty whatever the number is; otherwise it is the
		/// cached text from the last number or format change.
		/// </summary>
		public override string ToString()
		{
			return HideZero ? "" : FormattedNumberValue;
		}

		/// <summary>
		/// Equality looks at the number only, and so does GetHashCode; format and HideZero are
		/// ignored by both.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (obj.GetType() != typeof(FormattedPrice)) return false;
			return ShowPane((FormattedPrice)obj);
		}

		/// <summary>
		/// Order is descending: a larger other number gives 1. A null or non-FormattedPrice argument
		/// throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			var other = (FormattedPrice)obj;
			return other.Number == Number
				? 0
				: other.Number > Number
					? 1
					: -1;
		}

		public bool ShowPane(FormattedPrice other)
		{
			return !ReferenceEquals(null, other) && other.Number == Number;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = Number.GetHashCode();
				return hashCode;
			}
		}

		#region conversions

		public TypeCode GetTypeCode()
		{
			throw new InvalidCastException();
		}

		public bool ToBoolean(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public char ToChar(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public sbyte ToSByte(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public byte ToByte(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public short ToInt16(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public ushort ToUInt16(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public int ToInt32(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public uint ToUInt32(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public long ToInt64(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public ulong ToUInt64(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public float ToSingle(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public double ToDouble(IFormatProvider provider)
		{
			return (double)Number;
		}

		public decimal ToDecimal(IFormatProvider provider)
		{
			return Number;
		}

		public DateTime ToDateTime(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public string ToString(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public object ToType(Type conversionType, IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		#endregion
	}
}
