namespace Common.DbPropertyLayer
{
    public class TransactionMethod
    {
        public virtual int Id { get; set; }
        public virtual string Describtion { get; set; }
    }
}
