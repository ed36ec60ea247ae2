/*
 * Contains no members, so any instance is without data.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class Usage
    {
    }
}
