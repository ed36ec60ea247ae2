/*
 * Maps an optional order id and transaction number to a merchant ref id.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MPGSTransactionOrder
    {
        public Nullable<int> OrderId { get; set; }
        public Nullable<int> TransactionNo { get; set; }
        public int MerchantRefID { get; set; }
    }
}
