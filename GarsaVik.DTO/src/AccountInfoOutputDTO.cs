/*
 * Describes one account as a data contract whose members are serialized under the lower-camel
 * names given in each DataMember, in Order 1 through 8. The currency is sent only as its Guid
 * under the name "currency". The weekday and holiday leverage defaults are whole numbers held
 * separately.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract]
	public class AccountInfoOutputDTO
	{
		/// <summary>
		/// Balance account.
		/// </summary>
		[DataMember(Name = "balance", Order=1)]
		public decimal Balance { get; set; }

		[DataMember(Name = "accountNumber", Order=2)]
		public string AccountNumber { get; set; }

		[DataMember(Name = "description", Order=3)]
		public string Description { get; set; }

		[DataMember(Name = "currency", Order = 4)]
		public Guid CurrencyId { get; set; }

		[DataMember(Name = "accountType", Order = 5)]
		public AccountTypeAMC AccountType { get; set; }

		[DataMember(Name = "defaultWeekDayLeverage", Order = 6)]
		public int DefaultWeekDayLeverage { get; set; }

		[DataMember(Name = "defaultHolidayLeverage", Order = 7)]
		public int DefaultHolidayLeverage { get; set; }

		[DataMember(Name = "additionalRoles", Order = 8)]
		public AccountAdditionalRoles AdditionalRoles { get; set; }
	}
}
