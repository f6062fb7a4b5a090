/*
 * Value pair of a main number and a partial number, ordered by the main number alone and printed
 * in brackets.
 */
using System;

namespace Client.Contracts
{
	public struct WindowQueue : IComparable
	{
		private int _number;
		private int _partiallyNumber;

		public WindowQueue(int number, int partiallyNumber)
			: this()
		{
			Number = number;
			PartiallyNumberValue = partiallyNumber;
		}

		private int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		private int PartiallyNumberValue
		{
			get { return _partiallyNumber; }
			set { _partiallyNumber = value; }
		}

		/// <summary>
		/// Orders ascending by Number; a null or non-WindowQueue argument throws
		/// InvalidCastException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (!(obj is WindowQueue))
			{
				throw new InvalidCastException();
			}

			var other = (WindowQueue)obj;
			if (other.Number == Number)
				return 0;
			if (other.Number < Number)
				return 1;
			return -1;
		}

		public override string ToString()
		{
			// -1 marks no partial number: (3, -1) prints [3], while (3, 2) prints [3:2].
			if (PartiallyNumberValue == -1)
			{
				return String.Format("[{0}]", Number);
			}
			
			return String.Format("[{0}:{1}]", Number, PartiallyNumberValue);
		}
	}
}
