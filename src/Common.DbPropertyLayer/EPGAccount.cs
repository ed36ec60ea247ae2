/*
 * Holds login credentials for one account and an SSL certificate: its file name, its raw contents
 * as a byte array, and its password, plus a customer string.
 */
namespace Common.DbPropertyLayer
{
    public class EPGAccount
    {
        public virtual long Id { get; set; }
        public virtual string UserName { get; set; }
        public virtual string Password { get; set; }
        public virtual string SSLCertFile { get; set; }
        public virtual byte[] SSLCertContent { get; set; }
        public virtual string SSLCertPassword { get; set; }
        public virtual string Customer { get; set; }
    }
}
