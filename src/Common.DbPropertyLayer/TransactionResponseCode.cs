namespace Common.DbPropertyLayer
{
    public class TransactionResponseCode
    {
        public virtual int Code { get; set; }
        public virtual string Description { get; set; }
    }
}
