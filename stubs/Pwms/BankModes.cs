// Stands in for the PWMS wallet host: the maintenance and settlement mode it keeps for one bank.
namespace Stubs.Pwms
{
    public class BankModes
    {
        public BankModes(long? bankId, bool maintenanceMode, bool settlementMode)
        {
            BankId = bankId;
            MaintenanceMode = maintenanceMode;
            SettlementMode = settlementMode;
        }

        /// <summary>The bank; null for the system-wide modes (set without a bank).</summary>
        public long? BankId { get; }

        public bool MaintenanceMode { get; }

        public bool SettlementMode { get; }
    }
}
