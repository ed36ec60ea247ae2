/*
 * A narrower search request than SearchTransactionByDateReq, covering merchant, branch, date
 * range, paging, response code, bank and an IsApproved flag.
 */
using System;

using System.Runtime.Serialization;

using Framework.Definitions.Transform;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTransactionForDashBoardReq : SearchRequestBase
    {

        [DataMember]
        public int? MerchantRefID { get; set; }

        [DataMember]
        public long? MerchantBranchId { get; set; }



        [DataMember]
        public DateTime? startDate { get; set; }

        [DataMember]
        public DateTime? endDate { get; set; }


        [DataMember]
        public int? CurrentPage { get; set; }

        [DataMember]
        public int PagesCount { get; set; }

        [DataMember]
        public int? ResponseCode { get; set; }
        [DataMember]
        public long? BankId { get; set; }

        /// <summary>
        /// This bool is non-nullable, so an unset value can't be told apart from false, unlike
        /// ResponseCode, which can be null.
        /// </summary>
        [DataMember]
        public bool IsApproved { get; set; }
    }

}
