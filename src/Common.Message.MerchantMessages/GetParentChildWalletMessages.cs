/*
 * Search request and response for listing wallet accounts with their terminals. Results can be
 * filtered by bank, type, merchant, node, parent/child status, branch and a creation date range.
 * The request extends SearchRequestBase rather than TransformRequestBase, and the response pairs
 * the ListWallets rows with a TotalCount and QR size values.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;
using System.Collections.Generic;

namespace Common.Message.MerchantMessages
{

     [DataContract]
    public class GetParentChildWalletReq : SearchRequestBase
    {
        [DataMember()]
        public long? BankId { get; set; }
        [DataMember()]
        public int? TypeId { get; set; }

        [DataMember()]
        public int? MerchantRefId { get; set; }
        [DataMember()]
        public int? NodeId { get; set; }
        [DataMember()]
        public bool? IsParent { get; set; }
        [DataMember()]
        public bool? WithChild { get; set; }
        [DataMember()]
        public long? MerchantBranchId { get; set; }
        /// <summary>
        /// Each filter is nullable so it can be left unset; the two dates bound the merchant
        /// creation date as a from/to pair.
        /// </summary>
        [DataMember()]
        public DateTime? MerchantCreationDateFrom { get; set; }

        [DataMember()]
        public DateTime? MerchantCreationDateTo { get; set; }

        /// <summary>
        /// Unlike the other filters this is a plain bool, so it defaults to false when omitted.
        /// </summary>
        [DataMember()]
        public bool IsUnThemedEnabled { get; set; }

    }

    [DataContract]
    public class GetParentChildWalletRes : TransformResponseBase
    {
        [DataMember()]
        public List<WalletAccount_TerminalModel> ListWallets { get; set; }
        [DataMember()]
        public int TotalCount { get; set; }

        [DataMember()]
        public int CodeTagQRHeight { get; set; }

        [DataMember()]
        public int CodeTagQRWidth { get; set; }
    }
}
