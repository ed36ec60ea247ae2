/*
 * Runs the mVisa P2M flow end to end: the shared Hosts fixture starts the test server and stub
 * hosts for the switch, merchant callbacks, pay interface, tokenization and PWMS, and each test
 * waits in the constructor until the host's listener has connected to the switch. Each test makes
 * a fresh merchant through NewMvisaMerchant and has the switch send a payment, reversal or advice.
 * It then checks the answer's ISO fields, the transactions and shadow balance in the database, and
 * what the stubs recorded. Refund tests go the other way, through MVisaService or a bulk refund
 * file, and count the refund requests in the switch's journal. Work that follows an answer runs
 * after it, so checks on that work poll with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.CubeMessages.PWMS;
using Common.Message.MerchantMessages;
using Common.Message.mVisaMessages;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using SOLRANEX.Services.Cube;
using SOLRANEX.Services.Transform;
using SOLRANEX.Utilities;
using Stubs.MerchantCallback;
using Stubs.Mvisa;
using Stubs.PayInterface;
using Stubs.Pwms;
using Stubs.Tokenization;
using Xunit;
using static SOLRANEX.Tests.CubeTerminalTests;
using static SOLRANEX.Tests.MerchantManagementTests;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>
    /// The mVisa P2M jobs: the payments, reversals and advices the mVisa switch stand-in sends on the connection the host's
    /// listener keeps, and the refunds MVisaService sends it.
    /// </summary>
    public class MvisaTests : IClassFixture<MvisaTests.Hosts>
    {
        /// <summary>
        /// The payment test expects this card stored masked to its first six and last four digits,
        /// 400000******7899, and tokenized at the tokenization stub. The refund tests use a fresh
        /// random card instead.
        /// </summary>
        private const string PayerCard = "4000001234567899";
        /// <summary>
        /// Every test in the class shares this journal file, so checks either look for one field
        /// anywhere or count only lines that carry the test's own card.
        /// </summary>
        private readonly string journal;
        private readonly MvisaSwitch mvisa;
        private readonly CallbackReceiver callbacks;
        private readonly TokenizationHost tokenization;

        /// <summary>
        /// xUnit builds one Hosts for the class and a new MvisaTests for each test. Waiting here
        /// keeps a test from sending before the listener is connected.
        /// </summary>
        public MvisaTests(Hosts hosts)
        {
            journal = hosts.Journal;
            mvisa = hosts.Mvisa;
            callbacks = hosts.Callbacks;
            tokenization = hosts.Tokenization;
            WaitFor(() => mvisa.IsConnected, "the listener's connection to the mVisa switch");
        }

        /// <summary>The stand-ins of the switch and the hosts its payments reach, for all the tests (the listener reconnects slowly).</summary>
        public class Hosts : IDisposable
        {
            /// <summary>
            /// Journal is public so tests can read what the switch stub wrote. The other stubs
            /// record into received plus their own suffix, so each has its own file, and Dispose
            /// deletes all five.
            /// </summary>
            public readonly string Journal = Path.GetTempFileName();
            private readonly string received = Path.GetTempFileName();
            public readonly MvisaSwitch Mvisa;
            public readonly CallbackReceiver Callbacks;
            public readonly PayInterfaceHost PayInterface;
            public readonly TokenizationHost Tokenization;
            public readonly PwmsHost Pwms;

            public Hosts()
            {
                TestServer.Start();
                // Only the Switch of what MvisaStandIn.Start returns is kept: tests send through
                // it, and Dispose closes it.
                Mvisa = MvisaStandIn.Start(MvisaStandIn.DefaultAddress, MvisaStandIn.DefaultPort, null, Journal).Switch;
                Callbacks = CallbackReceiver.Start(CallbackReceiver.DefaultPrefix, received);
                PayInterface = PayInterfaceHost.Start(PayInterfaceHost.DefaultPrefix, PayInterfaceHost.DefaultSecretKey, received + ".payinterface");
                Tokenization = TokenizationHost.Start(TokenizationHost.DefaultPrefix, TokenizationHost.DefaultSecretKey, received + ".tokenization");
                Pwms = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, received + ".pwms");
            }

            public void Dispose()
            {
                // Every host is disposed before the files they wrote to are deleted.
                Mvisa.Dispose();
                Callbacks.Dispose();
                PayInterface.Dispose();
                Tokenization.Dispose();
                Pwms.Dispose();
                foreach (string file in new[] { Journal, received, received + ".payinterface", received + ".tokenization", received + ".pwms" })
                    File.Delete(file);
            }
        }

        /// <summary>
        /// A UPG merchant of the first bank with a Meeza Digital wallet (for the terminal's QR codes) and an mVisa account,
        /// its notification address at the callback stand-in, an MDR of 1.5% on its digital QR terminal, and a POS terminal.
        /// </summary>
        private static (decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId, string Pan) NewMvisaMerchant(bool active = true)
        {
            // NewMobile gives each merchant its own mobile, so the tests' merchants don't collide.
            var request = NewMerchant(NewMobile());
            request.Merchant.IsUPG = true;
            request.Merchant.IsmVisa = true;
            request.MerchantmVisaAccount = new mVisaAccount { BankId = 1 };
            // With active false, the payment test of an inactive merchant expects the switch's
            // payment to be declined with 03.
            request.Merchant.IsTerminalsActive = active;
            // The notification address ends in the merchant ID, and Reported matches callbacks on
            // that same ID.
            request.Merchant.NotifyURL = CallbackReceiver.DefaultPrefix + request.Merchant.MerchantId.ToString("0");
            // A 1.5% percentage MDR on the QR terminal type. A 10000 payment therefore posts 10000
            // - 150 = 9850 to the shadow balance, and a 5000 payment posts 4925.
            request.MerchantMDRListData.Add(new MerchantMDR { MDRType = (int)MDRTypes.PercentageMDR, MDRValue = 1.5m, TerminalTypeId = (int)TerminalTypes.TerminalQR });
            var pos = NewMerchantWithPos(request);
            var merchant = MerchantDBHelper.GetMerchant(pos.MerchantRefId);
            // The mVisa account's AccountId is stored encrypted. Decrypted, it is the PAN the
            // switch sends payments to.
            string pan = RC4DataEncryption.DecryptData(mVisaAccountDBHelper.GetmVisaAccount(merchant.mVisaAccountId.Value).AccountId);
            return (pos.MerchantId, pos.MerchantRefId, pos.NodeId, pos.TerminalId, pan);
        }

        private static decimal Balance(int merchantRefId)
        {
            // Sums every shadow balance row of the merchant, and IFNULL makes a merchant with no
            // rows read 0 instead of null.
            return Scalar<decimal>("SELECT IFNULL(SUM(CurrentBalance), 0) FROM ShadowBalances WHERE MerchantRefId = @merchantRefId", new { merchantRefId });
        }

        private Transaction PaymentOf(SortedDictionary<int, string> answer)
        {
            // A missing answer fails the test here, not later with a null reference.
            Assert.NotNull(answer);
            // The answer is keyed by ISO field number, and field 38 carries the stored
            // transaction's ID as a decimal string.
            return TransactionDBHelper.GetTransaction(long.Parse(answer[38]));
        }

        /// <summary>
        /// Waits for the work that follows a payment's answer (its order, notices and advice check) to end: its last step
        /// adds the answer to the payment's communication log.
        /// </summary>
        private static void WaitForFollowUp(Transaction payment)
        {
            WaitFor(() => Scalar<int>("SELECT COUNT(*) FROM CommunicationLogs WHERE TransactionLogId = @id",
                new { id = payment.ID }) > 0, "the end of the payment's follow-up");
        }

        private bool Reported(string merchantId, long systemReference)
        {
            // Callback bodies carry MerchantId and SystemReference as strings, so the transaction
            // ID is compared in its plain decimal form.
            return callbacks.Received.Any(n => (string)n["MerchantId"] == merchantId && (string)n["SystemReference"] == systemReference.ToString());
        }

        [Fact]
        public void TheListenerSignsOnToTheSwitch()
        {
            // Sign-on may come after the connection the constructor waited for, so this polls
            // every 500 ms for up to 45 seconds.
            var until = DateTime.Now.AddSeconds(45);
            while (!mvisa.IsSignedOn && DateTime.Now < until)
                Thread.Sleep(500);

            Assert.True(mvisa.IsSignedOn);
            // Field 70 set to 001 is the ISO 8583 network management code for sign-on.
            Assert.Contains("\"70\":\"001\"", File.ReadAllText(journal));
        }

        [Fact]
        public void APaymentIsStoredWithItsOrderAndTheNetAmountInTheShadowBalanceAndReportedToTheMerchant()
        {
            var merchant = NewMvisaMerchant();
            // The QR order's TxnId goes into the payment, so the follow-up work can mark that
            // order as paid by the payment (checked below).
            var qr = new CubeService().GenerateQR(new GenerateQRReq
            {
                AmountTrxn = 10000, OrderId = "order-" + Unique(""), CardAcceptorIDcode = merchant.MerchantId.ToString("0"),
                CardAcceptorTerminalID = merchant.TerminalId.ToString("0"), DateTimeLocalTrxn = Stamp()
            });

            // 818 is the ISO 4217 code of the Egyptian pound.
            var answer = mvisa.SendPayment(merchant.Pan, 10000, "818", PayerCard, "Nadia Payer", qr.TxnId);
            var payment = PaymentOf(answer);

            Assert.Equal("00", answer[39]);
            Assert.Equal((int)TransactionTypeLookup.mVisaP2M, payment.TxnTypeId);
            Assert.Equal(10000m, payment.Amount);
            Assert.Equal("400000******7899", payment.CardNo);
            // 10000 less the 1.5% MDR of 150.
            Assert.Equal(9850m, Balance(merchant.MerchantRefId));
            Assert.Equal(answer[37], mVisaTransactionDBHelper.GetmVisaTransactionByTransactionId(payment.ID).ReferenceNumber);
            // The order, the merchant notice and the card token come from work after the answer,
            // so they are polled, not read once.
            WaitFor(() => QROrderDBHelper.GetQROrder(long.Parse(qr.TxnId)).TransactionId == payment.ID, "the paid QR order");
            WaitFor(() => Reported(merchant.MerchantId.ToString("0"), payment.ID), "the merchant's notification");
            WaitFor(() => tokenization.TokenOf(PayerCard) != null, "the payer card's token");
        }

        [Fact]
        public void AReversalUndoesThePayment()
        {
            var merchant = NewMvisaMerchant();
            var payment = PaymentOf(mvisa.SendPayment(merchant.Pan, 5000, "818", PayerCard, "Nadia Payer"));
            // The reversal is sent only after the payment's follow-up has ended, so the two don't
            // race.
            WaitForFollowUp(payment);

            // The switch names the payment by its reference, the payment's ExternalReceiptNo.
            var answer = mvisa.SendReversal(payment.ExternalReceiptNo);

            Assert.Equal("00", answer[39]);
            // Single requires exactly one transaction linked to the payment.
            var reversal = TransactionDBHelper.GetTransactionByOriginalTxnId(payment.ID).Single();
            Assert.Equal((int)TransactionTypeLookup.P2MReversal, reversal.TxnTypeId);
            Assert.Equal(0, reversal.ResponseCode);
            // The 4925 that the payment posted (5000 less 75 MDR) is taken off again.
            Assert.Equal(0m, Balance(merchant.MerchantRefId));
            WaitFor(() => TransactionDBHelper.GetTransaction(payment.ID).IsRefunded, "the reversed payment");
            WaitFor(() => Reported(merchant.MerchantId.ToString("0"), reversal.ID), "the merchant's notification of the reversal");
        }

        [Fact]
        public void AnAdviceIsRecordedAndReversesThePaymentItNames()
        {
            var merchant = NewMvisaMerchant();
            var payment = PaymentOf(mvisa.SendPayment(merchant.Pan, 2500, "818", PayerCard, "Nadia Payer"));
            WaitForFollowUp(payment);

            // An advice names the payment by its reference, the same way a reversal does.
            var answer = mvisa.SendAdvice(payment.ExternalReceiptNo);

            Assert.Equal("00", answer[39]);
            // The advice is kept under the payment's reference, and it produces the same
            // P2MReversal as a reversal.
            Assert.NotNull(mVisaAdviceDBHelper.GetmVisaAdviceByRRN(payment.ExternalReceiptNo));
            Assert.Equal((int)TransactionTypeLookup.P2MReversal, TransactionDBHelper.GetTransactionByOriginalTxnId(payment.ID).Single().TxnTypeId);
            // The 2462.5 posted by the payment (2500 less 37.5 MDR) is taken off.
            Assert.Equal(0m, Balance(merchant.MerchantRefId));
        }

        [Fact]
        public void ARefundGoesToTheSwitchAndIsStoredAndOneBeyondWhatTheCardPaidIsDeclinedByIt()
        {
            var merchant = NewMvisaMerchant();
            // 1 + 9 + 6 = 16 digits, mostly random, so the journal count below sees only this
            // test's refunds.
            string card = "4" + new Random().Next(100000000, 999999999).ToString() + "123456";
            var payment = PaymentOf(mvisa.SendPayment(merchant.Pan, 10000, "818", card, "Omar Payer"));
            var service = new MVisaService();

            // The payment is fetched again here, so the request carries its current state.
            var refund = service.P2MRefund(WithSession(new P2MRefundmVisaReq { Transaction = TransactionDBHelper.GetTransaction(payment.ID), Amount = 40m }, 1));
            // the payment as a client fetched it before the refund, refunded again in full: the switch knows the card paid less
            var beyond = service.P2MRefund(WithSession(new P2MRefundmVisaReq { Transaction = payment, Amount = 100m }, 1));

            Assert.True(refund.Success == SuccessEnum.Success, string.Join(",", refund.Errors ?? new List<string>()));
            // Two transactions are now linked to the payment, the accepted refund and the declined
            // one, so the response code picks the accepted one.
            var stored = TransactionDBHelper.GetTransactionByOriginalTxnId(payment.ID).Single(t => t.ResponseCode == 0);
            Assert.Equal(refund.ExternalTxnId, stored.ExternalReceiptNo);
            Assert.Equal(TransactionType.Refund, stored.TxnTypeId);
            // The request's Amount of 40 is stored as 4000, on the same scale as the payment's
            // 10000.
            Assert.Equal(4000m, stored.Amount);
            // Two refund requests (processing code 280000 in field 3) on this card appear on the
            // journal lines marked in: both the accepted refund and the one beyond the payment
            // reached the switch.
            Assert.Equal(2, File.ReadAllLines(journal).Count(l => l.Contains("\"3\":\"280000\"") && l.Contains("\"Direction\":\"in\"") && l.Contains(card)));
            // The refund of 4000 less its 1.5% MDR of 60 comes off the 9850 the payment posted.
            Assert.Equal(9850m - 3940m, Balance(merchant.MerchantRefId));
            Assert.Equal(SuccessEnum.BusinessError, beyond.Success);
            Assert.Contains(TransactionDBHelper.GetTransactionByOriginalTxnId(payment.ID), t => t.ResponseCode == 13);
            // The declined refund is stored with response code 13, and its ExtraInformation holds
            // the very error the service returned.
            Assert.Equal(beyond.Errors.Single(), TransactionDBHelper.GetTransactionByOriginalTxnId(payment.ID).Single(t => t.ResponseCode == 13).ExtraInformation);
        }

        [Fact]
        public void ABulkRefundFileRefundsItsPaymentsThroughTheSwitchAndKeepsTheRefusalOfOneBeyondItsPayment()
        {
            // Two payments on one card: row 1 refunds 40 of the 10000 payment, and row 2 asks 60
            // of the 5000 one, which is more than it paid.
            var merchant = NewMvisaMerchant();
            string card = "4" + new Random().Next(100000000, 999999999).ToString() + "123456";
            var paid = PaymentOf(mvisa.SendPayment(merchant.Pan, 10000, "818", card, "Omar Payer"));
            var beyond = PaymentOf(mvisa.SendPayment(merchant.Pan, 5000, "818", card, "Omar Payer"));
            var service = new MerchantManagementService();
            var upload = AsMerchantApprover(new ValidateBulkRefundReq
            {
                Refund = Rows(
                    new Dictionary<string, object> { { "SystemReference", paid.ID.ToString() }, { "TransactionAmount", "40" }, { "RefundReason", "Returned goods" } },
                    new Dictionary<string, object> { { "SystemReference", beyond.ID.ToString() }, { "TransactionAmount", "60" }, { "RefundReason", "Returned goods" } }),
                FileName = "refunds.csv", FilePath = "/tmp/refunds.csv", BankId = 1, Count = 2
            });

            // The ticket ID returned by validation is the bulk refund master's ID. Validation runs
            // after the call returns, so its status is polled before saving.
            long masterId = service.ValidateBulkRefund(upload).TicketId;
            WaitFor(() => BulkRefundMasterDBHelper.GetBulkRefundMaster(masterId).Status == (int)BulkRefundMasterStatus.Valid, "the file's validation");
            var save = service.SaveBulkRefund(new SaveBulkRefundReq { BulkRefundMasterId = masterId, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId });

            Assert.Equal(SuccessEnum.Success, save.Success);
            // Saving also runs after the call, and its end shows as a status saying some rows
            // failed.
            WaitFor(() => BulkRefundMasterDBHelper.GetBulkRefundMaster(masterId).Status == (int)BulkMerchantMasterStatus.SavedWithFailures, "the file's refunds");
            var refund = TransactionDBHelper.GetTransactionByOriginalTxnId(paid.ID).Single();
            Assert.Equal(TransactionType.Refund, refund.TxnTypeId);
            // Row 1's detail keeps the external ID of the refund that was stored for it.
            Assert.Equal(refund.ExternalReceiptNo, Scalar<string>("SELECT ExternalTxnId FROM BulkRefundDetails WHERE BulkRefundMasterId = @masterId AND RowNum = 1", new { masterId }));
            // Only one refund request reached the switch: row 2 was refused before any request was
            // sent.
            Assert.Equal(1, File.ReadAllLines(journal).Count(l => l.Contains("\"3\":\"280000\"") && l.Contains("\"Direction\":\"in\"") && l.Contains(card)));
            Assert.Equal(MwServerConstants.InvalidTransactionRefundAmount, Scalar<string>("SELECT Message FROM BulkRefundDetails WHERE BulkRefundMasterId = @masterId AND RowNum = 2", new { masterId }));
            // Row 2 left no transaction linked to its payment.
            Assert.Empty(TransactionDBHelper.GetTransactionByOriginalTxnId(beyond.ID));
            // Stopping a file whose saving has already ended is refused.
            Assert.Equal(SuccessEnum.Failure, service.StopSaveBulkRefund(new StopSaveBulkRefundReq { BulkRefundMasterId = masterId, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId }).Success);
        }

        [Fact]
        public void APaymentToAnInactiveMerchantIsDeclinedWithCode03()
        {
            // The merchant is saved with its terminals inactive.
            var merchant = NewMvisaMerchant(active: false);

            var answer = mvisa.SendPayment(merchant.Pan, 1000, "818", PayerCard, "Nadia Payer");

            Assert.Equal("03", answer[39]);
            // The declined payment posted nothing, so the summed balance reads 0.
            Assert.Equal(0m, Balance(merchant.MerchantRefId));
        }
    }
}
