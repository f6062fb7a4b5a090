using System;
using System.Collections.Generic;

namespace GarsaVik.DTO
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Включает в себя как котировки впринцилах
	/// так и снимки с котировок
	/// </summary>
	[DataContract]
	[Serializable]
	public class NotificationQuoteDTO: NotificationDTO
	{
		[DataMember(Order = 4)]
		public List<QuoteDTO> Quotes { get; set; }
	}
}
