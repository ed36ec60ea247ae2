// Stands in for the PWMS wallet host: the merchant wallets it was told of (RegisterMerchant, UpdateMerchant,
// UnRegisterMerchant), by merchant id and by mobile number, and the requests to pay it took.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stubs.Pwms
{
    public class WalletRegistry
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, RegisteredWallet> byMid = new Dictionary<string, RegisteredWallet>();
        private int nextWalletId;
        private int nextTxnId;

        public RegisteredWallet Register(string mid, string mobileNumber, string name, long terminalId, bool suspend)
        {
            lock (sync)
            {
                if (byMid.ContainsKey(mid))
                    throw PwmsRefusal.InvalidRequest("merchant " + mid + " is already registered.");
                if (!string.IsNullOrEmpty(mobileNumber) && byMid.Values.Any(w => w.MobileNumber == mobileNumber))
                    throw PwmsRefusal.InvalidRequest("mobile number " + mobileNumber + " already has a wallet.");
                var wallet = new RegisteredWallet
                {
                    Id = ++nextWalletId, Mid = mid, MobileNumber = mobileNumber, Name = name, TerminalId = terminalId, Suspended = suspend,
                    MerchantIdTahweel = "002" + (string.IsNullOrEmpty(mobileNumber) ? mid : mobileNumber.TrimStart('0'))
                };
                byMid[mid] = wallet;
                return wallet;
            }
        }

        public RegisteredWallet Update(string mid, string newMid, string name, long terminalId, bool suspend)
        {
            lock (sync)
            {
                var wallet = Find(mid) ?? throw PwmsRefusal.InvalidRequest("merchant " + mid + " is not registered.");
                if (!string.IsNullOrEmpty(newMid) && newMid != mid)
                {
                    if (byMid.ContainsKey(newMid))
                        throw PwmsRefusal.InvalidRequest("merchant " + newMid + " is already registered.");
                    byMid.Remove(mid);
                    wallet.Mid = newMid;
                    byMid[newMid] = wallet;
                }
                wallet.Name = name;
                wallet.TerminalId = terminalId;
                wallet.Suspended = suspend;
                return wallet;
            }
        }

        public void Unregister(string mid)
        {
            lock (sync)
            {
                if (!byMid.Remove(mid))
                    throw PwmsRefusal.InvalidRequest("merchant " + mid + " is not registered.");
            }
        }

        public RegisteredWallet Find(string mid)
        {
            lock (sync)
            {
                RegisteredWallet wallet;
                return mid != null && byMid.TryGetValue(mid, out wallet) ? wallet : null;
            }
        }

        public RegisteredWallet FindByMobile(string mobileNumber)
        {
            lock (sync)
                return byMid.Values.FirstOrDefault(w => w.MobileNumber == mobileNumber);
        }

        public int NextTransactionId()
        {
            lock (sync)
                return ++nextTxnId;
        }
    }
}
