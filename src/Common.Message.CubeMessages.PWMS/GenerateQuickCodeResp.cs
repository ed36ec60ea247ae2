/*
 * A reply that holds the generated quick code as a single string.
 */
using Common.Message.IntegrationMessages.PWMS;
using Framework.Definitions.Cube;

namespace Common.Message.CubeMessages.PWMS
{
    public class GenerateQuickCodeResponse : PWMSIntegrationResponseBase
    { 
        public string QuickCode { get; set; }
    }
}
