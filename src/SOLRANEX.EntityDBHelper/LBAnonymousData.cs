/*
 * Stores a SecureHash string for one merchant and terminal pair. Both ids are non-nullable ints
 * beside their Merchant and Terminal navigations.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class LBAnonymousData
    {
        public int ID { get; set; }
        public int MerchantRefID { get; set; }
        public int TerminalNodeId { get; set; }
        public string SecureHash { get; set; }
    
        public virtual Merchant Merchant { get; set; }
        public virtual Terminal Terminal { get; set; }
    }
}
