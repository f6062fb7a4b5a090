using System;

namespace Common.Tools
{
	/// <summary>
	/// Расширения для работы с датами
	/// </summary>
	public static class DateTimeExtensions
	{
		/// <summary>
		/// Количество месяцев между датами
		/// </summary>
		public static int MonthsBetween( this DateTime end, DateTime start )
		{
			// Only the order of the two dates is checked; end earlier than start throws.
			TimeSpan difference = end - start;
			if( difference.Ticks < 0 )
				throw new ArgumentException( string.Format( StoreConverterClientScope.FreeDatabase(4573), end, start ), StoreConverterClientScope.FreeDatabase(4682) );

			// Counts calendar month boundaries, not whole months: 31 Jan to 1 Feb gives 1, and 1
			// Jan to 31 Jan gives 0.
			return Math.Abs( end.Month - start.Month + 12 * ( end.Year - start.Year ) );
		} // MonthsBetween

		/// <summary>
		/// Количество лет между датами
		/// </summary>
		public static int YearsBetween( this DateTime end, DateTime start )
		{
			TimeSpan difference = end - start;
			if( difference.Ticks < 0 )
				throw new ArgumentException( string.Format( StoreConverterClientScope.FreeDatabase(4573), end, start ), StoreConverterClientScope.FreeDatabase(4682) );

			// Calendar-year difference: 31 Dec 2019 to 1 Jan 2020 gives 1.
			return Math.Abs( end.Year - start.Year );
		} // YearsBetween
	} // DateTimeExtensions
} // Common.Tools
