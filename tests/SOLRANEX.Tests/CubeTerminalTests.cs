using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Common.Constants;
using Common.Message.BEEMessages;
using Common.Message.CubeMessages;
using Common.Message.MerchantMessages;
using Common.Message.UserMessages;
using Framework.Definitions;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.Cube;
using SOLRANEX.Services.Transform;
using SOLRANEX.Utilities;
using Stubs.AlleRio;
using Stubs.Bee;
using Stubs.CardHost;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The terminal jobs of CubeService: the card transaction through the card host, login, keep-alive and the rest.</summary>
    public class CubeTerminalTests : IDisposable
    {
        private const string ApprovedCard = "4111111111111111=3012101";
        /// <summary>
        /// Static, so stamps stay distinct across test instances and across callers in other
        /// classes. Interlocked keeps them distinct when several threads call Stamp.
        /// </summary>
        private static int stamps;

        private readonly CubeService service = new CubeService();
        private readonly CardHostServer cardHost;

        public CubeTerminalTests()
        {
            TestServer.Start();
            cardHost = CardHostStandIn.Start();
        }

        public void Dispose()
        {
            cardHost.Dispose();
        }

        /// <summary>A request time no other request of the terminal had.</summary>
        public static string Stamp()
        {
            // Fourteen digits of local time plus a four-digit counter. At the fifth call in the
            // same second the stamp ends in 0005, so two requests in one second still differ.
            return DateTime.Now.ToString("yyyyMMddHHmmss") + Interlocked.Increment(ref stamps).ToString("D4");
        }

        /// <summary>A merchant of the first bank saved through SaveMerchant, with a POS terminal of its own.</summary>
        public static (decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) NewMerchantWithPos(SaveMerchantReq request = null)
        {
            // Falls back to NewMerchant when no request is given. Either way the request passes
            // through AsMerchantApprover before it is saved.
            request = AsMerchantApprover(request ?? NewMerchant());
            var saved = new MerchantManagementService().SaveMerchant(request);
            // The assertion message joins the save errors, so a failed setup shows its reason.
            Assert.True(saved.Success == SuccessEnum.Success, string.Join(",", saved.Errors ?? new List<string>()));
            var pos = NewPosTerminal(saved.MerchantRefId);
            return (request.Merchant.MerchantId, saved.MerchantRefId, pos.NodeId, pos.TerminalId);
        }

        /// <summary>
        /// The STAN is random in 1 to 999999, padded to six digits. The ids use format "0" so no
        /// decimal part is sent. Each call takes a new Stamp, so two sales built here never count
        /// as a replay.
        /// </summary>
        private static ExecuteTransactionReq Sale((decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) pos, string track2, string amount)
        {
            return new ExecuteTransactionReq
            {
                MessageTypeID = "200", ProcessingCode = "000000", AmountTrxn = amount, SystemTraceNr = new Random().Next(1, 999999).ToString("D6"),
                POSEntryMode = "021", Track2Data = track2, BatchID = "1", FunctionCode = "200", MsgReasonCode = "00", CurrencyCodeTrxn = "818",
                CardAcceptorTerminalID = pos.TerminalId.ToString("0"), CardAcceptorIDcode = pos.MerchantId.ToString("0"), DateTimeLocalTrxn = Stamp()
            };
        }

        /// <summary>Registers the terminal's user (its user name the terminal id) with a password; returns the user name.</summary>
        public static int NewTerminalUser((decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) pos, string password)
        {
            // The user name is the terminal id, the role is Terminal, and the user is tied to bank
            // 1 and to this terminal's merchant and node.
            var registered = new SOLRANEX.UserManagement.RegisterUser { IsBackgroundTask = true }.ExecuteOperation(new RegisterUserReq
            {
                UserName = pos.TerminalId.ToString("0"), Password = password, ConfirmPassword = password, UserRole = SystemUserType.Terminal.ToString(),
                BankId = 1, MerchantRefId = pos.MerchantRefId, TerminalNodeId = pos.NodeId
            });
            Assert.Equal(SuccessEnum.Success, registered.Success);
            // The terminal id doubles as the UserId that Login expects.
            return (int)pos.TerminalId;
        }

        [Fact]
        public void AnApprovedCardSaleIsStoredWithTheHostsCodesAndListedByFetchTransactions()
        {
            var pos = NewMerchantWithPos();

            var sale = service.Execute(Sale(pos, ApprovedCard, "1250"));

            Assert.Equal("00", sale.ActionCode);
            Assert.Equal("Approved", sale.Message);
            Assert.Matches("^[0-9]{6}$", sale.ApprovalCode);
            Assert.Matches("^[0-9]{12}$", sale.RetrievalRefNr);
            // The stored row is checked in one string. ResponseCode is 0 for action "00", and the
            // RRN is kept as a number, so "000000000321" is stored as 321. The card is masked and
            // the host is 30.
            var stored = Scalar<string>("SELECT CONCAT(ResponseCode, '/', AuthCode, '/', RRN, '/', CardNo, '/', HostRefId) FROM Transactions WHERE ID = @id", new { id = sale.SystemReference });
            Assert.Equal("0/" + sale.ApprovalCode + "/" + decimal.Parse(sale.RetrievalRefNr) + "/411111******1111/30", stored);
            // The newest communication log of this node must point at the transaction just stored.
            Assert.Equal(sale.SystemReference, Scalar<long>("SELECT TransactionLogId FROM CommunicationLogs WHERE TerminalNodeId = @NodeId ORDER BY Id DESC LIMIT 1", new { pos.NodeId }));

            // A one-hour window on either side of now must list exactly this sale, counted as one
            // approved sale.
            var fetched = service.FetchTransactions(new TransactionFilterReq
            {
                CardAcceptorIDcode = pos.MerchantId, CardAcceptorTerminalID = pos.TerminalId, DateTimeLocalTrxn = Stamp(),
                DateFrom = DateTime.Now.AddHours(-1).ToString("yyyyMMddHHmm"), DateTo = DateTime.Now.AddHours(1).ToString("yyyyMMddHHmm"), DisplayLength = 10
            });
            Assert.Equal("0", fetched.RespCode);
            var listed = Assert.Single(fetched.Transactions);
            Assert.Equal("Approved", listed.Status);
            Assert.Equal(decimal.Parse(sale.RetrievalRefNr).ToString(), listed.RRN);
            Assert.Equal("1", fetched.TotalCountApprovedSale);
        }

        [Fact]
        public void ASaleOverTheCardsLimitIsDeclinedWithTheHostsCodeAndStoredAsDeclined()
        {
            var pos = NewMerchantWithPos();

            var sale = service.Execute(Sale(pos, "4000000000000002=3012101", "2000000"));

            Assert.Equal("51", sale.ActionCode);
            Assert.Equal("Insufficient funds", sale.Message);
            Assert.Null(sale.ApprovalCode);
            Assert.Equal(51, Scalar<int>("SELECT ResponseCode FROM Transactions WHERE ID = @id", new { id = sale.SystemReference }));
        }

        [Fact]
        public void ACardOfABinWithoutARouteFindsNoHostAndNothingIsStored()
        {
            var pos = NewMerchantWithPos();

            // No route exists for this BIN. The service answers with the no-route message and
            // stores no transaction for the terminal.
            var sale = service.Execute(Sale(pos, "6011000990139424=3012101", "1250"));

            Assert.Contains(MwServerConstants.NoTransactionRoute, sale.MWMessage);
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE TerminalNodeId = @NodeId", new { pos.NodeId }));
        }

        [Fact]
        public void ABinThatOnlyAHostListsGoesToThatHostWhereTheBankRoutesToIt()
        {
            var pos = NewMerchantWithPos();

            // This BIN is listed only by host 30, so the stored HostRefId must be 30.
            var sale = service.Execute(Sale(pos, "5454545454545454=3012101", "1250"));

            Assert.Equal("00", sale.ActionCode);
            Assert.Equal(30, Scalar<int>("SELECT HostRefId FROM Transactions WHERE ID = @id", new { id = sale.SystemReference }));
        }

        [Fact]
        public void ARequestReplayedWithTheSameTimeIsRefused()
        {
            var pos = NewMerchantWithPos();
            var request = Sale(pos, ApprovedCard, "100");
            Assert.Equal("00", service.Execute(request).ActionCode);

            // The same object is sent again with the same DateTimeLocalTrxn. It is refused, and
            // only the first sale is stored.
            var replay = service.Execute(request);

            Assert.Contains(MwServerConstants.RequestAlreadyExecuted, replay.Message);
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE TerminalNodeId = @NodeId", new { pos.NodeId }));
        }

        [Fact]
        public void ARequestWithAWrongSecureHashIsRefusedAndOneWithTheRightHashGoesThrough()
        {
            var pos = NewMerchantWithPos();
            // Turns the secure hash on for all banks (BankId NULL) and reloads the cached
            // parameters so the service sees the change.
            Execute("INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted) VALUES (NULL, 'SecureHashEnabled', 'true', 1, 0)");
            Framework.Manager.SysConfigurationManager.ReloadAllConfParameters();
            try
            {
                var wrong = Sale(pos, ApprovedCard, "100");
                wrong.SecureHash = "00";
                var right = Sale(pos, ApprovedCard, "100");
                // The valid hash covers TID, MID, AmountTrxn and DateTimeLocalTrxn, keyed with the
                // terminal secret key.
                right.SecureHash = SOLRANEX.Security.SecureHash.GenerateSecureHash(SOLRANEX.Security.SecureHashGenerator.ComposeData(new Dictionary<string, string>
                {
                    { "TID", right.CardAcceptorTerminalID }, { "MID", right.CardAcceptorIDcode }, { "AmountTrxn", right.AmountTrxn }, { "DateTimeLocalTrxn", right.DateTimeLocalTrxn }
                }), MwServerConstants.TerminalSecretKey);

                Assert.Null(service.Execute(wrong).ActionCode);
                Assert.Equal("00", service.Execute(right).ActionCode);
                // Only the request with the right hash leaves a row; the one with the wrong hash
                // stores nothing.
                Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE TerminalNodeId = @NodeId", new { pos.NodeId }));
            }
            finally
            {
                // Deletes the setting and reloads again, so later tests run with the hash off even
                // if an assertion failed.
                Execute("DELETE FROM ConfParameters WHERE ParamKey = 'SecureHashEnabled'");
                Framework.Manager.SysConfigurationManager.ReloadAllConfParameters();
            }
        }

        [Fact]
        public void ATerminalOfAMerchantWhoseTerminalsAreInactiveIsRefused()
        {
            var pos = NewMerchantWithPos();
            // Marks only this merchant's terminals inactive, so other tests' merchants are
            // untouched.
            Execute("UPDATE Merchants SET IsTerminalsActive = 0 WHERE MerchantRefId = @MerchantRefId", new { pos.MerchantRefId });

            var sale = service.Execute(Sale(pos, ApprovedCard, "100"));

            Assert.Null(sale.ActionCode);
            Assert.Contains(new Framework.Core.ExecuteTransaction().GetErrorMessage(ErrorMessagesEnum.TerminalMerchantInactive), sale.Message);
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE TerminalNodeId = @NodeId", new { pos.NodeId }));
        }

        [Fact]
        public void TheTerminalsUserLogsInAndGetsItsMerchantsWithAnOpenBatchAWrongPasswordDoesNot()
        {
            var pos = NewMerchantWithPos();
            int user = NewTerminalUser(pos, "Pos@12345");

            // A good login, then a wrong password, then a good login again. The wrong try answers
            // "01", and the later login still sees batch 1 as the open batch.
            var login = service.Login(new TerminalLoginModel { nodeID = pos.NodeId.ToString(), UserId = user, Password = "Pos@12345", ConfigVer = "1" });
            var wrong = service.Login(new TerminalLoginModel { nodeID = pos.NodeId.ToString(), UserId = user, Password = "wrong", ConfigVer = "1" });
            var again = service.Login(new TerminalLoginModel { nodeID = pos.NodeId.ToString(), UserId = user, Password = "Pos@12345", ConfigVer = "1" });

            Assert.Equal("00", login.RespCode);
            var merchant = Assert.Single(login.Merchants);
            Assert.Equal(pos.MerchantId.ToString("0"), merchant.MerchantId);
            Assert.Equal("1", merchant.BatchID);
            Assert.Equal(((int)BatchStatuses.Open).ToString(), merchant.BatchStatus);
            Assert.Equal("01", wrong.RespCode);
            Assert.Equal("1", Assert.Single(again.Merchants).BatchID);
        }

        [Fact]
        public void KeepAliveRecordsTheTerminalsBeatAndAnswersItsMerchants()
        {
            var pos = NewMerchantWithPos();

            // Records a beat for the node and returns the node's merchants. The query accepts only
            // a beat from the last minute.
            var alive = service.KeepAlive(new KeepAliveRequest { NodeId = pos.NodeId, ConfigVer = "1", DateTimeLocalTrxn = Stamp() });

            Assert.Equal("00", alive.RespCode);
            Assert.Equal(pos.MerchantId.ToString("0"), Assert.Single(alive.Merchants).MerchantId);
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM TerminalsHeartBeats WHERE TerminalNodeId = @NodeId AND LastBeatTime > NOW() - INTERVAL 1 MINUTE", new { pos.NodeId }));
        }

        [Fact]
        public void TheStringFormsTakeAndGiveTheMessagesAsJson()
        {
            var pos = NewMerchantWithPos();
            int user = NewTerminalUser(pos, "Pos@12345");

            // The Secure forms take the message serialised as JSON by Serlizer and return JSON.
            // The login answer carries its code under "Code", and the sale carries it under
            // "ActionCode".
            string login = service.SecureLogin(Serlizer.Serlize(new TerminalLoginModel { nodeID = pos.NodeId.ToString(), UserId = user, Password = "Pos@12345", ConfigVer = "1" }));
            string sale = service.SecureExecute(Serlizer.Serlize(Sale(pos, ApprovedCard, "300")));

            Assert.Equal("00", (string)JObject.Parse(login)["Code"]);
            Assert.Equal("00", (string)JObject.Parse(sale)["ActionCode"]);
        }

        [Fact]
        public void UpdateSignatureKeepsTheSignatureOnTheApprovedTransaction()
        {
            var pos = NewMerchantWithPos();
            var request = Sale(pos, ApprovedCard, "500");
            var sale = service.Execute(request);

            // Finds the sale by merchant, terminal, batch, STAN, auth code and RRN. sigData is
            // Base64, and the decoded bytes are what end up in the Signature column.
            var signed = service.UpdateSignature(new TransactionSignature
            {
                merchantID = request.CardAcceptorIDcode, terminalID = request.CardAcceptorTerminalID, BatchID = "1", STAN = request.SystemTraceNr,
                AuthCode = sale.ApprovalCode, RRN = sale.RetrievalRefNr, sigData = Convert.ToBase64String(Encoding.ASCII.GetBytes("signature")), DateTimeLocalTrxn = Stamp()
            });

            Assert.Equal("0", signed.ResponseCode);
            Assert.Equal("signature", Encoding.ASCII.GetString(Scalar<byte[]>("SELECT Signature FROM Transactions WHERE ID = @id", new { id = sale.SystemReference })));
        }

        [Fact]
        public void CheckBatchStatusAnswersTheStatusOfTheBatchTheLoginOpened()
        {
            var pos = NewMerchantWithPos();
            int user = NewTerminalUser(pos, "Pos@12345");
            // The login opens batch 1. Asking about batch 7, which was never opened, answers
            // MWActionCode "1".
            service.Login(new TerminalLoginModel { nodeID = pos.NodeId.ToString(), UserId = user, Password = "Pos@12345", ConfigVer = "1" });

            var batch = service.CheckBatchStatus(new CheckBatchStatusReq { NID = pos.NodeId.ToString(), CardAcceptorIDcode = pos.MerchantId.ToString("0"), BatchID = "1", DateTimeLocalTrxn = Stamp() });
            var unknown = service.CheckBatchStatus(new CheckBatchStatusReq { NID = pos.NodeId.ToString(), CardAcceptorIDcode = pos.MerchantId.ToString("0"), BatchID = "7", DateTimeLocalTrxn = Stamp() });

            Assert.Equal("0", batch.MWActionCode);
            Assert.Equal(((int)BatchStatuses.Open).ToString(), batch.Status);
            Assert.Equal("1", batch.BatchID);
            Assert.Equal("1", unknown.MWActionCode);
        }

        [Fact]
        public void ConvertConfigFileToJsonReadsTheTerminalsConfigurationXml()
        {
            // Serves one request on a fixed port under /tms/. The configuration XML comes back as
            // JSON that keeps the element nesting DEVICE, Parameters, TABLE, HOST_URI.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8197/tms/");
            listener.Start();
            var served = listener.GetContextAsync().ContinueWith(t =>
            {
                byte[] xml = Encoding.UTF8.GetBytes("<DEVICE><Parameters><TABLE NAME=\"HOST\"><HOST_URI>127.0.0.1</HOST_URI></TABLE></Parameters></DEVICE>");
                t.Result.Response.OutputStream.Write(xml, 0, xml.Length);
                t.Result.Response.Close();
            });
            try
            {
                var converted = service.ConvertConfigFileToJson(new ConfigFileConverterReq { ConfigXmlUrl = "http://127.0.0.1:8197/tms/1234.xml" });
                // A file URL is refused without any read, and a path outside the listener's prefix
                // fails; both answer ActionCode "1".
                var refused = service.ConvertConfigFileToJson(new ConfigFileConverterReq { ConfigXmlUrl = "file:///etc/passwd" });
                var missing = service.ConvertConfigFileToJson(new ConfigFileConverterReq { ConfigXmlUrl = "http://127.0.0.1:8197/missing/1234.xml" });

                Assert.Equal("127.0.0.1", (string)JObject.Parse(converted.JsonResponse)["DEVICE"]["Parameters"]["TABLE"]["HOST_URI"]);
                Assert.Equal("1", refused.ActionCode);
                Assert.Null(refused.JsonResponse);
                Assert.Equal("1", missing.ActionCode);
            }
            finally
            {
                // Waits for the served request before closing, so the listener does not shut down
                // mid-response.
                served.Wait(TimeSpan.FromSeconds(5));
                listener.Close();
            }
        }

        [Fact]
        public void ExecutePMAsksAlleRioToRequestAPaymentAndFindsTheOrderAgain()
        {
            var request = NewMerchant();
            // The merchant is saved with AlleRio enabled before its terminal is made.
            request.Merchant.IsAlleRioEnabled = true;
            var pos = NewMerchantWithPos(request);
            using (AlleRioHost.Start())
            {
                // Service code 04 asks AlleRio for a payment. Code 03 then looks the order up by
                // the returned id, which gives its amount and wallet number, while an unknown id
                // answers 404.
                var order = service.ExecutePM(new AlleRioReq
                {
                    ServiceCode = "04", CardAcceptorIDcode = pos.MerchantId.ToString("0"), CardAcceptorTerminalID = pos.TerminalId.ToString("0"),
                    DateTimeLocalTrxn = Stamp(), AmountTrxn = "2500", CurrencyCodeTrxn = "EGP", OrderId = Unique("order"), MobileNo = "01000000003"
                });
                var found = service.ExecutePM(new AlleRioReq
                {
                    ServiceCode = "03", CardAcceptorIDcode = pos.MerchantId.ToString("0"), CardAcceptorTerminalID = pos.TerminalId.ToString("0"),
                    DateTimeLocalTrxn = Stamp(), OrderId = order.id
                });
                var missing = service.ExecutePM(new AlleRioReq
                {
                    ServiceCode = "03", CardAcceptorIDcode = pos.MerchantId.ToString("0"), CardAcceptorTerminalID = pos.TerminalId.ToString("0"),
                    DateTimeLocalTrxn = Stamp(), OrderId = "none"
                });

                Assert.Equal("200", order.StatusCode);
                Assert.Equal("2500", found.amount_cents);
                Assert.Equal("01000000003", found.wallet_notification);
                Assert.Equal("404", missing.StatusCode);
            }
        }

        [Fact]
        public void UpdateServicesListLoadsTheBeeServiceListNewerThanTheTerminals()
        {
            var pos = NewMerchantWithPos();
            using (BeeServer.Start())
            {
                // The terminal reports service version 0, older than the Bee list. The list at
                // version 1 is loaded, and its three services are kept in BEEHostsCommunicator's
                // static ServiceList.
                var older = service.UpdateServicesList(new BEEServicesListReq
                {
                    CardAcceptorIDcode = pos.MerchantId.ToString("0"), CardAcceptorTerminalID = pos.TerminalId.ToString("0"), DateTimeLocalTrxn = Stamp(),
                    MessageTypeID = "0100", ProcessingCode = "390000", data = new BEEServicesListReq.Data { serviceVersion = "0" }
                });

                Assert.Equal("0", older.status);
                Assert.Equal("1", older.ListVersion);
                Assert.Equal(3, SOLRANEX.HostsCommunicatorEngine.BEEHostsCommunicator.ServiceList.serviceList.service.Count);
            }
        }

        [Fact]
        public void UpdateServicesListAnswersTheBeeHostsRefusalWithItsStatusAndText()
        {
            var pos = NewMerchantWithPos();
            // The Bee server expects another password, so its login fails. Its status "1" and text
            // "Invalid login" are passed back unchanged.
            using (BeeServer.Start(password: "another-password"))
            {
                var refused = service.UpdateServicesList(new BEEServicesListReq
                {
                    CardAcceptorIDcode = pos.MerchantId.ToString("0"), CardAcceptorTerminalID = pos.TerminalId.ToString("0"), DateTimeLocalTrxn = Stamp(),
                    MessageTypeID = "0100", ProcessingCode = "390000", data = new BEEServicesListReq.Data { serviceVersion = "0" }
                });

                Assert.Equal("1", refused.status);
                Assert.Equal("Invalid login", refused.statusText);
            }
        }
    }
}
