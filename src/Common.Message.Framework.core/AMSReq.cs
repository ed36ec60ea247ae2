/*
 * Request message carrying a transaction's merchant, identifiers, amounts, dates and processing
 * flags, layered on RequestBase as a data contract. Every property is a [DataMember] written under
 * its own property name, so renaming one changes the wire contract. Nullable members let a sender
 * leave a value out. Non-nullable ones always carry a value and default to zero, false or
 * DateTime.MinValue when unset.
 */
using System;
using System.Runtime.Serialization;
using Framework.Definitions;
using Common.DbPropertyLayer;
using Common.Constants;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class AMSReq : RequestBase
    {
        [DataMember]
        public Merchant Merchant { get; set; }

        [DataMember]
        public int TransactionTypeId { get; set; }

        [DataMember]
        public string TerminalID { get; set; }

        /// <summary>
        /// Tip and fee amounts travel as strings while AmountTrxn is a long, so callers parse and
        /// format each amount themselves.
        /// </summary>
        [DataMember]
        public string TipAmount { get; set; }

        [DataMember]
        public string FeeAmount { get; set; }

        [DataMember]
        public long OriginalTrxnId { get; set; }

        [DataMember]
        public long AmountTrxn { get; set; }
        [DataMember]
        public bool IsWithdrawalTransaction { get; set; }
        [DataMember]
        public bool IsUpdate { get; set; }
        [DataMember]
        public long AMSTransactionId { get; set; }

        [DataMember]
        public decimal? AMSTransactionNetAmount { get; set; }

        [DataMember]
        public DateTime? SettlementDate { get; set; }

        [DataMember]
        public bool IsWithdrawal { get; set; }
        [DataMember]
        public bool IsOffline { get; set; }

        [DataMember]
        public MessageFormat MessageFormat { get; set; }

        [DataMember]
        public int? OriginalMerchantRefId { get; set; }

        [DataMember]
        public bool IsInsertMissingTxn { get; set; }

        /// <summary>
        /// Non-nullable, so an unset date is sent as DateTime.MinValue rather than left out, unlike
        /// the nullable SettlementDate.
        /// </summary>
        [DataMember]
        public DateTime TxnOriginalDate { get; set; }

        [DataMember]
        public decimal? MDRCalcValue { get; set; }

        [DataMember]
        public bool IsSuspect { get; set; }

        [DataMember]
        public int? CurrencyID { get; set; }

        [DataMember]
        public bool IsSetNetAmount { get; set; }

        /// <summary>
        /// Non-nullable decimals, so an unset value serializes as 0 and can't be told apart from a
        /// real zero.
        /// </summary>
        [DataMember]
        public decimal MomoPayOrderTotalDeliveryAmount { get; set; }

        [DataMember]
        public decimal MomoPayCommissionAmount { get; set; }
    }
}
