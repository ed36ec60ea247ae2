namespace Common.DbPropertyLayer
{
     public class TransactionType
    {
        public virtual int Id { get; set; }
        public virtual string Description { get; set; }
    }
}
