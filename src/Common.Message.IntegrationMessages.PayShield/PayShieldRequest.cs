/*
 * PayShield request carrying one PAN string, on top of a base class with no members.
 */
namespace Common.Message.IntegrationMessages.PayShield
{
    public class PayShieldRequest : PayShieldRequestBase
    {
        public string PAN { get; set; }
    }
    public class PayShieldRequestBase
    {
    }
}
