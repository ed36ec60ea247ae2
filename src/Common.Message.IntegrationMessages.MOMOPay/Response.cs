/*
 * Error body holding a message and a code, both strings, with no base class.
 */
using Common.Message.IntegrationMessages;
using Framework.Definitions;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    public class ErrorResponseRes
    {
        public string message { get; set; }
        public string code { get; set; }
        
    }
}
