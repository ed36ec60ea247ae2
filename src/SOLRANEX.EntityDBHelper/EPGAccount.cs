/*
 * Entity for EPG account login details and an SSL certificate, held both as a file name and as raw
 * bytes with its password, linked to the merchants that use the account.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class EPGAccount
    {
        public EPGAccount()
        {
            Merchants = new HashSet<Merchant>();
        }
        
        public long Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SSLCertFile { get; set; }
        public byte[] SSLCertContent { get; set; }
        public string SSLCertPassword { get; set; }
        public string Customer { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
