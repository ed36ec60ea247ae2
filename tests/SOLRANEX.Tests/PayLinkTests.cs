/*
 * Drives 3-D Secure through PayLinkService against a local MPGS gateway host that each test
 * instance starts in its constructor and stops in Dispose. Each test saves a merchant whose MPGS
 * account points at that host and builds a Check3DSReq for a card. The enrolled card's PaReq and
 * MD are then posted to the returned ACS URL, and the ACS reply goes into Process3DS. The other
 * case submits a PaRes the ACS never issued. The host's Answered list records the requests it
 * served, which lets the first test confirm that the PaRes reached the gateway.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;
using Common.DbPropertyLayer;
using Common.Message.CubeMessages;
using SOLRANEX.Security;
using SOLRANEX.Services.PayLink;
using Stubs.Mpgs;
using Xunit;
using static SOLRANEX.Tests.CubeTerminalTests;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>3-D Secure through the PayLink service: the enrolment check and the processing of the holder's authentication at MPGS.</summary>
    public class PayLinkTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// service and its own gateway host.
        /// </summary>
        private readonly PayLinkService service = new PayLinkService();
        private readonly MpgsHost gateway;

        public PayLinkTests()
        {
            TestServer.Start();
            gateway = MpgsHost.Start();
        }

        public void Dispose()
        {
            gateway.Dispose();
        }

        /// <summary>An MPGS merchant saved through SaveMerchant with its account at the first bank's MPGS gateway (bank host 35).</summary>
        private static (decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) NewMpgsMerchant()
        {
            var request = NewMerchant();
            request.Merchant.IsMPGS = true;
            request.MerchantMPGSAccount = new List<MPGSAccountVM>
            {
                new MPGSAccountVM
                {
                    // Every account field is stored encrypted through RC4DataEncryption. The URL
                    // sends the merchant's gateway calls to the local host on port 8099, and the
                    // password is the host's DefaultPassword.
                    BankHostId = 35, MerchantName = RC4DataEncryption.EncryptData("TESTMERCHANT"), UserName = RC4DataEncryption.EncryptData("merchant.TESTMERCHANT"),
                    Password = RC4DataEncryption.EncryptData(MpgsHost.DefaultPassword), URL = RC4DataEncryption.EncryptData("127.0.0.1:8099")
                }
            };
            // NewMerchantWithPos saves the request and returns the merchant and terminal ids that
            // Check and the Process3DS requests reuse.
            return NewMerchantWithPos(request);
        }

        private static Check3DSReq Check((decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) merchant, string pan)
        {
            // The "0" format writes the decimal ids without fractional digits. The amount and
            // currency here match what the first test later sends to Process3DS.
            return new Check3DSReq
            {
                MerchantId = merchant.MerchantId.ToString("0"), TerminalId = merchant.TerminalId.ToString("0"), DateTimeLocalTrxn = Stamp(),
                PAN = pan, Expiry = "3012", TotalAmount = 1500, CurrencyCodeTrxn = 818, ResponseUrl = "https://shop.test/3ds"
            };
        }

        [Fact]
        public void AnEnrolledCardIsSentToTheAcsAndItsAuthenticationIsProcessed()
        {
            var merchant = NewMpgsMerchant();

            // This card is expected to be enrolled, so the check must return an ACS URL, a PaReq
            // and an MD to carry on with.
            var check = service.Check3DS(Check(merchant, "5123450000000008"));
            Assert.True(check.Success, check.Message);
            Assert.True(check.CheckStatus);
            Assert.Equal("PROCEED", check.GateRecommendation);

            string acs;
            // Posts the form as the holder's browser would. The ACS answers with a query string
            // that holds PaRes and MD.
            using (var client = new WebClient())
                acs = client.UploadString(check.AcsUrl, "PaReq=" + Uri.EscapeDataString(check.PaReq) + "&MD=" + check.MD);
            var answer = HttpUtility.ParseQueryString(acs);

            // The MD from the ACS goes back as ThreeDSId, and the PAN, amount and currency repeat
            // those of the check.
            var process = service.Process3DS(new Process3DSReq
            {
                MerchantId = merchant.MerchantId.ToString("0"), TerminalId = merchant.TerminalId.ToString("0"), DateTimeLocalTrxn = Stamp(),
                PaRes = answer["PaRes"], ThreeDSId = answer["MD"], GatewayId = 3, PAN = "5123450000000008", DateExpiration = "3012", cvv2 = "123",
                AmountTrxn = 1500, CurrencyCodeTrxn = "818"
            });

            Assert.True(process.Success, process.Message);
            Assert.Equal("Y", process.PaResStatus);
            Assert.Equal("02", process.AcsEci);
            Assert.Equal("PROCEED", process.Status);
            // The gateway must have received a POST to the 3DSecureId resource named by the MD.
            Assert.Contains(gateway.Answered, request => request.StartsWith("POST ") && request.EndsWith("/3DSecureId/" + answer["MD"]));
        }

        [Fact]
        public void ACardTheGatewayDoesNotEnrolIsNotSentToTheAcsAndAPaResTheAcsNeverGaveFails()
        {
            var merchant = NewMpgsMerchant();

            // This card is expected not to be enrolled, so no ACS URL comes back.
            var check = service.Check3DS(Check(merchant, "6011000990139424"));
            // The PaRes is base64 text the ACS never produced and no ThreeDSId is given, so
            // processing has to fail.
            var forged = service.Process3DS(new Process3DSReq
            {
                MerchantId = merchant.MerchantId.ToString("0"), TerminalId = merchant.TerminalId.ToString("0"), DateTimeLocalTrxn = Stamp(),
                PaRes = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("999:Y")), GatewayId = 3, PAN = "5123450000000008",
                DateExpiration = "3012", cvv2 = "123", AmountTrxn = 1500, CurrencyCodeTrxn = "818"
            });

            Assert.False(check.CheckStatus);
            Assert.Null(check.AcsUrl);
            Assert.False(forged.Success);
        }
    }
}
