// Stands in for the PWMS wallet host: the ChangeSystemMode request, as the program's UpdateMaintenanceModeReq sends it.
namespace Stubs.Pwms.Messages
{
    public class UpdateMaintenanceModeReq : PwmsRequestBase
    {
        public bool? IsMaintenanceMode { get; set; }
        public bool? IsSettlementMode { get; set; }
        public string DateTimeLocalRequest { get; set; }
        public long? BankId { get; set; }
    }
}
