namespace SOLRANEX.EntityDBHelper
{
    public partial class UpdateShadowBalanceProcLog
    {
    }
}
