/*
 * Two gateway kinds, numbered 1 and 2. The default value, 0, matches neither.
 */
namespace Common.Constants
{
    public enum ThreeDSGatewayType
    {
        MasterPass = 1,
        SamsungPay = 2
    }
}
