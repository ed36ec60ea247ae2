// Stands in for the PWMS wallet host: the mobile wallets it knows, with their balances, and the deposits made between
// them, kept in memory. A wallet is known once it is opened (by the tests, or from a wallets file given at start).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Stubs.Pwms
{
    public class Wallets
    {
        private readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();
        private readonly Dictionary<int, string> deposits = new Dictionary<int, string>();
        private readonly object walletsLock = new object();
        private int lastTxnId;

        /// <summary>Opens the wallet of a mobile with a balance (or sets the balance of a known one).</summary>
        public void Open(string mobile, decimal balance)
        {
            lock (walletsLock)
                balances[mobile] = balance;
        }

        /// <summary>Opens the wallets of a JSON file {"mobile": balance, ...}.</summary>
        public void Load(string file)
        {
            foreach (var wallet in JsonConvert.DeserializeObject<Dictionary<string, decimal>>(File.ReadAllText(file)))
                Open(wallet.Key, wallet.Value);
        }

        /// <summary>The balance of a known mobile; null for one it does not know.</summary>
        public decimal? Balance(string mobile)
        {
            lock (walletsLock)
                return mobile != null && balances.TryGetValue(mobile, out var balance) ? balance : (decimal?)null;
        }

        /// <summary>Moves an amount from one known wallet to another; returns the deposit's transaction id.</summary>
        public int Deposit(string from, string to, decimal amount)
        {
            lock (walletsLock)
            {
                if (!(amount > 0))
                    throw PwmsRefusal.InvalidRequest("the amount must be above 0.");
                var fromBalance = KnownBalance(from);
                KnownBalance(to);
                if (fromBalance < amount)
                    throw WalletRefusals.InsufficientBalance(from);
                balances[from] = fromBalance - amount;
                balances[to] += amount;
                deposits[++lastTxnId] = from + ">" + to;
                return lastTxnId;
            }
        }

        /// <summary>True for the transaction id of a deposit made here.</summary>
        public bool IsTransaction(string txnId)
        {
            lock (walletsLock)
                return int.TryParse(txnId, out var id) && deposits.ContainsKey(id);
        }

        /// <summary>Forgets a known wallet.</summary>
        public void Unregister(string mobile)
        {
            lock (walletsLock)
            {
                KnownBalance(mobile);
                balances.Remove(mobile);
            }
        }

        private decimal KnownBalance(string mobile)
        {
            if (mobile == null || !balances.TryGetValue(mobile, out var balance))
                throw WalletRefusals.UnknownMobile(mobile);
            return balance;
        }
    }
}
