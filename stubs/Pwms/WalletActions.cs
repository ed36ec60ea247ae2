// Stands in for the PWMS wallet host: its wallet actions DepositEx (a deposit from one mobile wallet to another),
// ForceAdvice (an advice for a deposit it made) and UnregisterMobile (forgets a wallet), each answered from the wallets
// it knows; their secure hashes cover the fields the program signs.
using System.Collections.Generic;
using System.Globalization;
using Stubs.Pwms.Messages;

namespace Stubs.Pwms
{
    public class WalletActions
    {
        private readonly SecureHashCheck secureHash;

        public WalletActions(SecureHashCheck secureHash)
        {
            this.secureHash = secureHash;
        }

        public Wallets Wallets { get; } = new Wallets();

        public DepositExRes DepositEx(DepositExReq request)
        {
            secureHash.Verify(request.SecureHash, new Dictionary<string, string>
            {
                { "ChannelId", request.ChannelId.ToString(CultureInfo.InvariantCulture) },
            });
            int txnId = Wallets.Deposit(request.From, request.To, request.Amount);
            return new DepositExRes
            {
                Success = true,
                TxnId = txnId,
                Message = string.Format(CultureInfo.InvariantCulture, "{0} moved from {1} to {2}.", request.Amount, request.From, request.To),
            };
        }

        public PwmsResponseBase ForceAdvice(ForceAdviceReq request)
        {
            secureHash.Verify(request.SecureHash, new Dictionary<string, string>
            {
                { "OriginalTransactionId", request.OriginalTransactionId },
            });
            if (!Wallets.IsTransaction(request.OriginalTransactionId))
                throw WalletRefusals.UnknownTransaction(request.OriginalTransactionId);
            return new PwmsResponseBase { Success = true, Message = "Advice " + request.AdviceId + " for transaction " + request.OriginalTransactionId + " taken." };
        }

        public PwmsResponseBase UnregisterMobile(UnregisterMobileReq request)
        {
            secureHash.Verify(request.SecureHash, new Dictionary<string, string>
            {
                { "MobileNumber", request.MobileNumber },
                { "ChannelId", request.ChannelId.ToString(CultureInfo.InvariantCulture) },
            });
            Wallets.Unregister(request.MobileNumber);
            return new PwmsResponseBase { Success = true, Message = "The wallet of " + request.MobileNumber + " is unregistered." };
        }
    }
}
