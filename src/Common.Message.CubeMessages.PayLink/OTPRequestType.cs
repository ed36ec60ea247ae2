/*
 * None is 0, so CashIn and CashOut follow as 1 and 2.
 */
namespace Common.Message.CubeMessages.PayLink
{
    public enum OtpType
    {
        None = 0,
        CashIn,
        CashOut,        
    }
}
