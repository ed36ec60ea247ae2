namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionsIndexView
    {
    }
}
