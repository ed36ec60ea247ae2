/*
 * Asks for a billing report for one bank on a given date, filtered by an integer FeesType, with
 * two boolean switches, IsWindowsServices and IsSettlementReport.
 */
using System;
using Framework.Definitions.Transform;
using Common.Message.TransactionMessages.TransactionModels;
using Common.DbPropertyLayer;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchBillingReportReq : TransformRequestBase
    {

        [DataMember]
        public long BankId { get; set; }

        /// <summary>
        /// This date is non-nullable, so an unset date arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ByDate { get; set; }

        [DataMember]
        public int FeesType { get; set; }        

        [DataMember]
        public bool IsWindowsServices { get; set; }

        [DataMember]
        public bool IsSettlementReport { get; set; }

    }
}
