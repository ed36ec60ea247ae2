namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionsFeesView
    {
    }
}
