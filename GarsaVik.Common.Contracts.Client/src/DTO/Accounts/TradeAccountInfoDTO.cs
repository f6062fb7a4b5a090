/*
 * Carries a trade account's state as a data contract: balance, equity, margin figures, leverage
 * and position arrays. It exposes that state through ITradeAccount, so callers can read the active
 * positions as IPosition. ToString builds the one-line summary that the debugger display shows.
 */
namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using global::System.Runtime.Serialization;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Contracts.Client.Global.MoneyTransfer;
    using GarsaVik.Common.Contracts.Client.Global.Trade;

    [DebuggerDisplay("{ToString()}")]
    [DataContract]
    [KnownType(typeof(PositionDTO))]
    [KnownType(typeof(ClosedPositionDTO))]
    public class TradeAccountInfoDTO : ITradeAccount, IDbEntity, IEditable
    {
        public override string ToString()
        {
            return string.Format("ID: {0}, CurrencyID: {1}, Balance: {2}, Equity: {3}, Margin: {4}", this.ID, this.CurrencyID, this.Balance, this.Equity, this.Margin);
        }

        #region Implementation of IAccount

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public Guid CurrencyID { get; set; }

        [DataMember]
        public PositionDTO[] ActivePositions { get; set; }

        [DataMember]
        public PositionDTO[] ModifyPositions { get; set; }

        /// <summary>
        /// The explicit implementation hands back the array itself as a sequence, so a null
        /// ActivePositions yields null rather than an empty sequence.
        /// </summary>
        IEnumerable<IPosition> ITradeAccount.ActivePositions
        {
            get { return this.ActivePositions; }
        }

        [DataMember]
        public decimal Balance { get; set; }

        /// <summary>
        /// The info carries no demo or real flag (that is TradeAccountTypeDTO.IsReal), and nothing
        /// calls this.
        /// </summary>
        AccountType IAccount.GetAccountType()
        {
            throw new NotSupportedException();
        }
        #endregion

        [DataMember]
        public Guid UserID { get; set; }

        /// <summary>
        /// Number has no DataMember attribute, so it is left out of serialization and does not
        /// reach the other side.
        /// </summary>
        public string Number { get; set; }

        [DataMember]
        public decimal Equity { get; set; }

        [DataMember]
        public decimal Margin { get; set; }

        /// <summary>
        /// MinMarginLevel is carried alongside MarginLevel, and no code here compares the two.
        /// </summary>
        [DataMember]
        public decimal MinMarginLevel { get; set; }

        /// <summary>
        /// Уровень маржи, %
        /// </summary>
        [DataMember]
        public decimal MarginLevel { get; set; }

        [DataMember]
        public Guid TradeAccountTypeID { get; set; }

        [DataMember]
        public long Leverage { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }
    }
}
