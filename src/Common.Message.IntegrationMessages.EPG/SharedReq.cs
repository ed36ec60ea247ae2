/*
 * Groups three strings, Customer, UserName and Password, and has no other members.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class SharedReq
    {
        public string Customer { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
