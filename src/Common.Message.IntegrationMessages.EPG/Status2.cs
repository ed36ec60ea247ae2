/*
 * Has no members at all, so it holds no data.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class Status2
    {
    }
}
