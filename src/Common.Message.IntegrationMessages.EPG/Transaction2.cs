/*
 * Declares nothing, so an instance carries no fields of its own.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class Transaction2
    {
    }
}
