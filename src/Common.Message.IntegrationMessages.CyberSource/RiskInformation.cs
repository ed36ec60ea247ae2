/*
 * Declares an empty data-contract type for CyberSource risk information.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class RiskInformation
    {
    }
}
