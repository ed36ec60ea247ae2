/*
 * Reply for a merchant settlement fetch that returns each piece of settlement content as a string
 * next to a file-name string. It also holds an optional nested SVAReport with three more content
 * and file-name pairs.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchMerchantSettlementRes : TransformResponseBase
    {
        [DataMember]
        public string TransactionLogs { get; set; }

        [DataMember]
        public string DTFSummary { get; set; }

        [DataMember]
        public string DTFSummaryFileName { get; set; }

        [DataMember]
        public string DTFSubscriptionFileName { get; set; }

        [DataMember]
        public string DTFSubscription { get; set; }


        [DataMember]
        public string FileName { get; set; }
        /// <summary>
        /// Nullable, so an absent settlement date is sent as null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? SettlementDate { get; set; }

        [DataMember]
        public SVAReport SVAReportData { get; set; }

        [DataMember]
        public string GenerateFilePath { get; set; }

        
        /// <summary>
        /// Nested type, so code outside this class names it as
        /// FetchMerchantSettlementRes.SVAReport. SVAReportData stays null unless it is assigned.
        /// </summary>
        public class SVAReport
        {
            [DataMember]
            public string SVANodeTransactionLogs { get; set; }
            [DataMember]
            public string SVANodeFileName { get; set; }

            [DataMember]
            public string SVADetailsTransactionLogs { get; set; }
            [DataMember]
            public string SVADetailsFileName { get; set; }

            [DataMember]
            public string SVATransactionLogs { get; set; }
            [DataMember]
            public string SVATransactionFileName { get; set; }

            [DataMember]
            public DateTime? SVAReportDate { get; set; }

        
        }

    }
}
