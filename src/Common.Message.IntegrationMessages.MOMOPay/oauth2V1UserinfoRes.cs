/*
 * Has no members, so deserializing an answer into it keeps none of the answer's fields.
 */
namespace Common.Message.IntegrationMessages.MOMOPay
{
    public class oauth2V1UserinfoRes
    {
    }
}
