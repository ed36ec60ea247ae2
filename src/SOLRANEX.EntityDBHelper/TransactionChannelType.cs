namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionChannelType
    {
    }
}
