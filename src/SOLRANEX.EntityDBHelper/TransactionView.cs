namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionView
    {
    }
}
