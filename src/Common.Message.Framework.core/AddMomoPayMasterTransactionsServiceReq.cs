/*
 * Data-contract request for master-transaction processing. It bundles a MomoPaySubMerchantsData
 * object with the master transaction's id, currency, account, bank, merchant reference, RRN,
 * external receipt number and host.
 */
using Common.Message.CubeMessages;
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class AddMomoPayMasterTransactionsServiceReq : RequestBase
    {

        [DataMember]
        public MomoPaySubMerchantsData MomoPaySubMerchantsData { get; set; }

        [DataMember]
        public long MasterTransactionId { get; set; }


        [DataMember]
        public int CurrencyCodeId { get; set; }

        [DataMember]
        public long MasterMerchantMomoPayAccountId { get; set; }

        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }

        /// <summary>
        /// Nullable decimal, so the RRN can be left out when none is known.
        /// </summary>
        [DataMember]
        public decimal? MasterTransactionRRN { get; set; }

        [DataMember]
        public string MasterTransactionExternalReceiptNo { get; set; }


        /// <summary>
        /// Nullable int, so the host reference may be null.
        /// </summary>
        [DataMember]
        public int? HostRefId { get; set; }

    }
}
