/*
 * Request filters for a geographic transaction search: bank, terminal, merchant and transaction
 * ids plus start and end dates. Unlike most messages here, it has no DataContract or DataMember
 * attributes.
 */
using System;
using Framework.Definitions.Transform;

namespace Common.Message.TransactionMessages
{
   public  class GeoSearchTransactionReq : TransformRequestBase
    {
       
        public Int64 BankId { get; set; }
        public int  TerminalId { get; set; }
        public int MerchantId { get; set; }
        public int TransactionId { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }

    }
}
