/*
 * Plain request with no base type or serialization attributes, carrying a bank id, optional start
 * and end dates and an IsSystem flag.
 */
using System;

namespace Common.Message.TransactionMessages
{
    public class GetTransactionTotalAmountReq
    {
        public long BankId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        public Boolean IsSystem { get; set; }

    }
}
