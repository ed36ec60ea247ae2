/*
 * Declares no members, so an instance carries no data of its own.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class Payer
    {
    }
}
