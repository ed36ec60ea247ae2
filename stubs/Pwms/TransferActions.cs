// Stands in for the PWMS wallet host: the terminal's wallet actions CashOutFees (the fees of paying an amount from a
// mobile wallet), StartMerchantTransfer (a payment from a mobile wallet to a registered merchant, its verification code
// sent to the payer) and ConfirmMerchantTransfer (the payment made, once the code matches), from the wallets it knows.
using System;
using System.Collections.Generic;
using System.Globalization;
using Stubs.Pwms.Messages;

namespace Stubs.Pwms
{
    public class TransferActions
    {
        private readonly SecureHashCheck secureHash;
        private readonly Wallets wallets;
        private readonly WalletRegistry merchants;
        private readonly Dictionary<int, PendingTransfer> transfers = new Dictionary<int, PendingTransfer>();
        private readonly Random codes = new Random();

        public TransferActions(SecureHashCheck secureHash, Wallets wallets, WalletRegistry merchants)
        {
            this.secureHash = secureHash;
            this.wallets = wallets;
            this.merchants = merchants;
        }

        /// <summary>The transfer of a transaction id (with the code its payer got), or null.</summary>
        public PendingTransfer Find(int txnId)
        {
            lock (transfers)
                return transfers.TryGetValue(txnId, out var transfer) ? transfer : null;
        }

        /// <summary>The fees: 1% of the amount, at least 1.00 and at most 20.00.</summary>
        public static decimal Fees(decimal amount)
        {
            return Math.Min(20m, Math.Max(1m, Math.Round(amount / 100m, 2)));
        }

        public CashOutFeesRes CashOutFees(CashOutFeesReq request)
        {
            Verify(request.SecureHash, ("Amount", Money(request.Amount)), ("MID", request.MID), ("ChannelId", Channel(request)));
            KnownWallet(request.MobileNumber);
            decimal fees = Fees(request.Amount);
            return new CashOutFeesRes
            {
                Success = true,
                Message = "Fees of " + Money(request.Amount),
                Amount = request.Amount,
                ConvertedAmount = request.Amount,
                FeesAmount = fees,
                FormatedAmount = Money(request.Amount),
                FormatedConvertedAmount = Money(request.Amount),
                TotalFeesAmount = Money(fees),
                TotalAmount = Money(request.Amount + fees)
            };
        }

        public MerchantTransferRes StartMerchantTransfer(MerchantTransferReq request)
        {
            Verify(request.SecureHash, ("ChannelId", Channel(request)), ("Amount", Money(request.Amount)), ("MerchantId", request.MID));
            var merchant = merchants.Find(request.MID) ?? throw PwmsRefusal.InvalidRequest("the merchant " + request.MID + " has no wallet.");
            decimal balance = KnownWallet(request.From);
            decimal fees = Fees(request.Amount);
            if (!(request.Amount > 0))
                throw PwmsRefusal.InvalidRequest("the amount must be above 0.");
            if (balance < request.Amount + fees)
                throw WalletRefusals.InsufficientBalance(request.From);

            var transfer = new PendingTransfer
            {
                TxnId = merchants.NextTransactionId(),
                From = request.From,
                Mid = request.MID,
                Amount = request.Amount,
                Fees = fees
            };
            lock (transfers)
            {
                transfer.VerificationCode = codes.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
                transfers[transfer.TxnId] = transfer;
            }
            Console.WriteLine("PWMS verification code {0} sent to {1} for transaction {2}", transfer.VerificationCode, transfer.From, transfer.TxnId);
            return new MerchantTransferRes { Success = true, Message = "Verification code sent to " + request.From, TxnId = transfer.TxnId, MName = merchant.Name };
        }

        public MerchantTransferRes ConfirmMerchantTransfer(MerchantTransferReq request)
        {
            Verify(request.SecureHash, ("Amount", Money(request.Amount)), ("MID", request.MID),
                ("TxnId", request.TxnId.ToString(CultureInfo.InvariantCulture)), ("ChannelId", Channel(request)));
            var transfer = Find(request.TxnId);
            if (transfer == null || transfer.Confirmed || transfer.Mid != request.MID || transfer.From != request.From || transfer.Amount != request.Amount)
                throw WalletRefusals.UnknownTransaction(request.TxnId.ToString(CultureInfo.InvariantCulture));
            if (transfer.VerificationCode != request.VerificationCode)
                throw PwmsRefusal.InvalidRequest("wrong verification code.");

            string merchantMobile = merchants.Find(transfer.Mid)?.MobileNumber;
            if (merchantMobile != null && wallets.Balance(merchantMobile) == null)
                wallets.Open(merchantMobile, 0m);
            wallets.Deposit(transfer.From, merchantMobile ?? transfer.From, transfer.Amount);
            transfer.Confirmed = true;
            return new MerchantTransferRes
            {
                Success = true,
                Message = "Paid " + Money(transfer.Amount) + " to " + transfer.Mid,
                TxnId = transfer.TxnId,
                TxnDate = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)
            };
        }

        private decimal KnownWallet(string mobile)
        {
            return wallets.Balance(mobile) ?? throw WalletRefusals.UnknownMobile(mobile);
        }

        private void Verify(string hash, params (string Name, string Value)[] fields)
        {
            var values = new Dictionary<string, string>();
            foreach (var field in fields)
                values[field.Name] = field.Value;
            secureHash.Verify(hash, values);
        }

        private static string Channel(PwmsRequestBase request)
        {
            return request.ChannelId.ToString(CultureInfo.InvariantCulture);
        }

        private static string Money(decimal amount)
        {
            return amount.ToString("N2", CultureInfo.InvariantCulture);
        }
    }
}
