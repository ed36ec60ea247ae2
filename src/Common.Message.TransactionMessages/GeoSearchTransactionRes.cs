/*
 * Reply to the geo search, returning Merchant and TransactionData lists from
 * Common.DbPropertyLayer. Both lists stay null until assigned.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;

namespace Common.Message.TransactionMessages
{
   public  class GeoSearchTransactionRes: TransformResponseBase
    {
        public List<Merchant> MerchantList { get; set; }
        public List<TransactionData> TransactionlList { get; set; }
    }
}
