// Stands in for the PWMS wallet host: the maintenance and settlement mode of each bank, kept in memory (both off
// until ChangeSystemMode sets them).
using System.Collections.Generic;

namespace Stubs.Pwms
{
    public class SystemModes
    {
        private readonly Dictionary<long, BankModes> banks = new Dictionary<long, BankModes>();
        private BankModes withoutBank = new BankModes(null, false, false);
        private readonly object modesLock = new object();

        public BankModes Get(long? bankId)
        {
            lock (modesLock)
                return Find(bankId);
        }

        /// <summary>Sets the modes given (null leaves a mode as it is) and returns the bank's modes after.</summary>
        public BankModes Set(long? bankId, bool? maintenanceMode, bool? settlementMode)
        {
            lock (modesLock)
            {
                var current = Find(bankId);
                var changed = new BankModes(bankId,
                    maintenanceMode ?? current.MaintenanceMode,
                    settlementMode ?? current.SettlementMode);
                if (bankId.HasValue)
                    banks[bankId.Value] = changed;
                else
                    withoutBank = changed;
                return changed;
            }
        }

        private BankModes Find(long? bankId)
        {
            if (!bankId.HasValue)
                return withoutBank;
            return banks.TryGetValue(bankId.Value, out var modes) ? modes : new BankModes(bankId, false, false);
        }
    }
}
