/*
 * Defines one money transfer rule. It matches source and target by account type, user or account,
 * holds its position among the rules and a restriction identifier, and sets enabling and
 * negative-balance options.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;


namespace GarsaVik.Common.Contracts.Client.DTO
{
	[Serializable]
	[DataContract]
	public class MoneyTransferRuleDTO : IDbEntity, IEditable
	{
		[DataMember]
        public Guid ID { get; set; }
		/// <summary>
		/// Unlike the other DTOs here, the timestamp has a public setter, so any caller can assign
		/// it.
		/// </summary>
		[DataMember]
		public byte[] Timestamp { get; set; }
		[DataMember]
        public String SrcAccountType { get; set; }
        /// <summary>
        /// Nullable source and target user and account fields let a rule leave either criterion
        /// unset.
        /// </summary>
        [DataMember]
        public Guid? SrcUserID { get; set; }
        [DataMember]
        public Guid? SrcAccount { get; set; }
        [DataMember]
        public Guid? DstAccount { get; set; }
        [DataMember]
        public Guid? DstUserID { get; set; }
        [DataMember]
        public String DstAccountType { get; set; }
		/// <summary>
		/// An integer position, available for sorting the rules.
		/// </summary>
		[DataMember]
		public int Order { get; set; }
		[DataMember]
        public int RestrictionID { get; set; }
		[DataMember]
		public String Description { get; set; }
		[DataMember]
		public String NestedHandler { get; set; }
		[DataMember]
		public Boolean IsEnabled { get; set; }
		[DataMember]
		public Boolean AllowNegativeBalance { get; set; }
	}
}
