using System;
using System.IO;
using Common.Message.CubeMessages.PWMS;
using SOLRANEX.Services.Cube;
using Stubs.CardHost;
using Stubs.Pwms;
using Xunit;
using static SOLRANEX.Tests.CubeTerminalTests;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The wallet jobs of CubeService: fees, OTP transfers through the PWMS host, QR payments and their status.</summary>
    public class CubeWalletTests : IDisposable
    {
        private readonly CubeService service = new CubeService();
        /// <summary>
        /// A fresh temporary file for each test instance, used as the host's journal.
        /// </summary>
        private readonly string pwmsJournal = Path.GetTempFileName();
        private readonly PwmsHost pwms;

        public CubeWalletTests()
        {
            TestServer.Start();
            pwms = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, pwmsJournal);
        }

        public void Dispose()
        {
            pwms.Dispose();
            File.Delete(pwmsJournal);
        }

        /// <summary>A UPG merchant with a Meeza Digital wallet (registered at the PWMS host), and a POS terminal.</summary>
        private static (decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) NewWalletMerchant()
        {
            var request = NewMerchant(NewMobile());
            request.Merchant.IsUPG = true;
            return NewMerchantWithPos(request);
        }

        /// <summary>
        /// Fills the request's terminal fields in place and returns the same object, so a request
        /// can be built and sent in one expression.
        /// </summary>
        private static T Of<T>(T request, (decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) pos) where T : PWMSRequestBase
        {
            request.CardAcceptorIDcode = pos.MerchantId.ToString("0");
            request.CardAcceptorTerminalID = pos.TerminalId.ToString("0");
            request.DateTimeLocalTrxn = Stamp();
            return request;
        }

        [Fact]
        public void CheckFeesAnswersTheHostsFeesOfAPaymentFromAKnownWalletAndRefusesAnUnknownOne()
        {
            var pos = NewWalletMerchant();
            string customer = NewMobile();
            pwms.Wallets.Open(customer, 500m);

            var fees = service.CheckFees(Of(new CheckFeesReq { MobileNumber = customer, Amount = 25000, PIN = "1234" }, pos));
            // No wallet was opened at the host for this mobile number.
            var unknown = service.CheckFees(Of(new CheckFeesReq { MobileNumber = NewMobile(), Amount = 25000, PIN = "1234" }, pos));

            Assert.Equal("True", fees.Success);
            // Amount is in minor units, so 25000 is 250.00. The fee comes back as 250 and the
            // total as 252.50, which is 250.00 plus 2.50.
            Assert.Equal("250", fees.FeesAmount);
            Assert.Equal("252.50", fees.TotalAmount);
            Assert.Equal("False", unknown.Success);
        }

        [Fact]
        public void AnOtpTransferStartsAtTheHostAndIsPaidOnceTheCodeSentToThePayerIsConfirmed()
        {
            var pos = NewWalletMerchant();
            string customer = NewMobile();
            pwms.Wallets.Open(customer, 500m);

            var started = service.StartOTPTransfer(Of(new StartOTPTransferReq { MobileNumber = customer, Amount = 10000, FeesAmount = 100, OrderId = "order-1" }, pos));
            // The host's transfer record holds the verification code that was sent, so the test
            // can confirm with the real code.
            var transfer = pwms.Transfers.Find(int.Parse(started.TxnId));
            var wrongCode = service.ConfirmOTPTransfer(Of(new ConfirmOTPTransferReq { MobileNumber = customer, Amount = 10000, TxnId = transfer.TxnId, VerificationCode = "000000" }, pos));
            var confirmed = service.ConfirmOTPTransfer(Of(new ConfirmOTPTransferReq { MobileNumber = customer, Amount = 10000, TxnId = transfer.TxnId, VerificationCode = transfer.VerificationCode }, pos));

            Assert.Equal("True", started.Success);
            Assert.Equal("False", wrongCode.Success);
            Assert.Equal("True", confirmed.Success);
            Assert.Equal(started.TxnId, confirmed.TxnId);
            // The wallet opened with 500 ends at 400, down by the 10000 minor units (100.00) of
            // the transfer.
            Assert.Equal(400m, pwms.Wallets.Balance(customer));
        }

        [Fact]
        public void GenerateQRMakesTheCodeOfAPaymentWhoseStatusCheckTxnStatusFollows()
        {
            var pos = NewWalletMerchant();
            using (var cardHost = CardHostStandIn.Start())
            {
                // The amount 1500 in minor units appears in the QR payload as 15.00, which the
                // 540515.00 check looks for.
                var qr = service.GenerateQR(Of(new GenerateQRReq { AmountTrxn = 1500, OrderId = "order-7" }, pos));
                var unpaid = service.CheckTxnStatus(Of(new CheckTxnStatusReq { TxnId = int.Parse(qr.TxnId) }, pos));
                var payment = service.Execute(new Common.Message.CubeMessages.ExecuteTransactionReq
                {
                    MessageTypeID = "200", ProcessingCode = "000000", AmountTrxn = "1500", SystemTraceNr = "000777", POSEntryMode = "021",
                    Track2Data = "4111111111111111=3012101", BatchID = "1", CurrencyCodeTrxn = "818", CardAcceptorTerminalID = pos.TerminalId.ToString("0"),
                    CardAcceptorIDcode = pos.MerchantId.ToString("0"), DateTimeLocalTrxn = Stamp()
                });
                // The sale is linked to the QR order by writing its SystemReference into the order
                // row directly; the CheckTxnStatus call after it then finds the order paid.
                Execute("UPDATE QROrders SET TransactionId = @id WHERE Id = @order", new { id = payment.SystemReference, order = qr.TxnId });
                var paid = service.CheckTxnStatus(Of(new CheckTxnStatusReq { TxnId = int.Parse(qr.TxnId) }, pos));

                Assert.Equal("True", qr.Success);
                Assert.StartsWith("000201010212", qr.ISOQR);
                Assert.Contains("540515.00", qr.ISOQR);
                // The image comes as base64 and must decode to a non-empty byte array.
                Assert.NotEmpty(Convert.FromBase64String(qr.QRImage));
                Assert.Equal("64", qr.Width);
                Assert.Equal("False", unpaid.IsPaid);
                Assert.Equal("True", paid.IsPaid);
            }
        }
    }
}
