/*
 * Request whose mode flags and BankId are nullable, so each may stay null; request time is a
 * string.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UpdateMaintenanceModeReq : PWMSIntegrationRequestBase
    {
       public bool? IsMaintenanceMode { get; set; }
       public bool? IsSettlementMode { get; set; }
       public string DateTimeLocalRequest { get; set; }
       public long? BankId { get; set; }
    }
    public class UpdateMaintenanceModeRes : PWMSIntegrationResponseBase
    {

    }
}
