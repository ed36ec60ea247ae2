/*
 * Declares no members, so with Newtonsoft it serializes as an empty object.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class Address
    {
    }
}
