/*
 * Plain record that ties a Cube transaction id to an MPGS transaction id, order id, type code and
 * auth code, with no navigation references.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MPGSTransaction
    {
        public int Id { get; set; }
        public Nullable<long> CubeOriginalTxnId { get; set; }
        public string MPGSTxnId { get; set; }
        public string OrderId { get; set; }
        public Nullable<int> TxnType { get; set; }
        public string AuthCode { get; set; }
    }
}
