using System;


namespace Client.Chart
{ 
	/// <summary>
	///     Класс, хранящий время сделки и сообщение
	/// </summary>
	internal sealed class ChartLogEntry
	{
		/// <summary>
		/// Both properties stay at their defaults until set: Time is the minimum DateTime and
		/// Message is null.
		/// </summary>
		public ChartLogEntry()
		{}

		/// <summary>
		///     Время сделки
		/// </summary>
		public DateTime Time { get; set; }

		/// <summary>
		///     Сообщение
		/// </summary>
		public string Message { get; set; }
	}
}
