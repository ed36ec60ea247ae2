/*
 * Checks the adapters that turn a terminal's ExecuteTransactionReq into an external host's request
 * and turn the host's answer back into an ExecuteTransactionRes. The FD test starts a one-shot TCP
 * switch on a loopback port. ServeOneSale reads one length-framed request and writes back a 0210
 * built from its fields, while the test sends through HostsCommunicatorWithVariables and converts
 * what comes back. The MPGS and UPG tests use no network: they check the JSON the adapter builds
 * and the fields it copies from a canned answer. The last test saves a host through HostService
 * and then asks the MWServer host factory for that host's communicator twice.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message;
using Common.Message.CubeMessages;
using Common.Message.Framework.core;
using Common.Message.IntegrationMessages;
using Common.Message.HostMessages;
using Common.Message.IntegrationMessages.MPGS;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Newtonsoft.Json;
using SOLRANEX.Adapters;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.ISOEngine;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>Adapters turning a terminal's transaction into a host's message and its answer back, over the host communicators.</summary>
    public class CardPathAdapterTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so TestServer.Start runs before each one.
        /// </summary>
        public CardPathAdapterTests()
        {
            TestServer.Start();
        }

        /// <summary>
        /// A swiped sale with entry mode 021 and this track 2. The FD test expects field 35 to
        /// carry the track 2 unchanged and field 22 to be sent as 011.
        /// </summary>
        private static ExecuteTransactionReq SwipedSale()
        {
            return new ExecuteTransactionReq
            {
                MessageTypeID = "200",
                ProcessingCode = "000000",
                AmountTrxn = "000000001250",
                SystemTraceNr = "000321",
                POSEntryMode = "021",
                Track2Data = "4111111111111111=2512101",
                BatchID = "7",
                FunctionCode = "200",
                MsgReasonCode = "00",
                CardAcceptorTerminalID = "TRM00001",
                CurrencyCodeTrxn = "818"
            };
        }

        /// <summary>
        /// A switch that answers each sale with a 0210: its STAN, terminal and date echoed, approved, with a reference
        /// made from the STAN; lengths framed as the host's message type says.
        /// </summary>
        private static async Task ServeOneSale(TcpListener listener, MessageType framing)
        {
            using (var client = await listener.AcceptTcpClientAsync())
            using (var stream = client.GetStream())
            {
                // The length prefix depends on the framing: four ASCII digits such as "0300", or
                // two big-endian bytes such as 0x01 0x2C, which both mean 300.
                int length;
                if (framing == MessageType.ASCII)
                {
                    length = int.Parse(Encoding.ASCII.GetString(Read(stream, 4)));
                }
                else
                {
                    byte[] header = Read(stream, 2);
                    length = (header[0] << 8) | header[1];
                }
                // Reads exactly the announced number of bytes, so the parse sees one whole
                // message.
                var request = MessageFactory.Instance.ParseMessage(Read(stream, length), MessageFormat.FD, false);

                var answer = MessageFactory.Instance.NewMessage(MessageFormat.FD, 0x210);
                // Fields 3, 11 and 41 are echoed so the adapter can match the answer to the sale.
                foreach (int field in new[] { 3, 11, 41 })
                    MessageFactory.Instance.SetMessageFieldValue(answer, field, request.GetObjectValue(field));
                // Fixed time 101530 and date 0315. The test expects them back as 15 March,
                // 10:15:30, of the current year.
                MessageFactory.Instance.SetMessageFieldValue(answer, 12, "101530");
                MessageFactory.Instance.SetMessageFieldValue(answer, 13, "0315");
                // The reference is the STAN padded with six zeros: STAN 000321 gives 000000000321,
                // which the test expects as RetrievalRefNr.
                MessageFactory.Instance.SetMessageFieldValue(answer, 37, "000000" + request.GetObjectValue(11));
                MessageFactory.Instance.SetMessageFieldValue(answer, 38, "A1B2C3");
                MessageFactory.Instance.SetMessageFieldValue(answer, 39, "00");
                byte[] body = answer.GetBytes();
                // The answer is framed the same way as the request. A 300-byte body gets "0300" as
                // ASCII, or 0x01 0x2C as binary.
                byte[] frame = framing == MessageType.ASCII ? Encoding.ASCII.GetBytes(body.Length.ToString("D4")) : new[] { (byte)(body.Length >> 8), (byte)body.Length };
                stream.Write(frame, 0, frame.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so this loops until count bytes are in. A
        /// return of zero means the peer closed early, and that raises an IOException instead of
        /// looping forever.
        /// </summary>
        private static byte[] Read(Stream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(data, read, count - read);
                if (n <= 0)
                    throw new IOException("closed");
                read += n;
            }
            return data;
        }

        /// <summary>
        /// Runs the same round trip once with binary length framing and once with ASCII length
        /// framing.
        /// </summary>
        [Theory]
        [InlineData(MessageType.Binary)]
        [InlineData(MessageType.ASCII)]
        public void FdSaleGoesToTheSwitchOverTcpAndItsAnswerComesBack(MessageType framing)
        {
            // Port 0 lets the OS choose a free port. The real port is read from LocalEndpoint
            // after Start.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The switch is started before the send so that an accept is already pending. It is
            // awaited only after the answer arrives.
            Task switchTask = ServeOneSale(listener, framing);
            try
            {
                var host = new HostsCommunicatorWithVariables(new Host
                {
                    HostId = 31, HostName = "FD switch", ServerIp1 = "127.0.0.1", ServerPort1 = port,
                    CommunicationMessageFormatId = (int)MessageFormat.FD, CommuncationMessageTypeId = (int)framing
                });
                var adapter = (ISOMessagesAdapter)MessagesAdapter.CreateAdapter(MessageType.ISOExternal, MessageFormat.FD);
                adapter.Host = host;
                // The merchant's AcquirerId must come out as field 42 of the request.
                adapter.TransactionMerchant = new Merchant { AcquirerId = "MID000000000042" };

                var request = (IsoMessageReq)adapter.ConvertToExternalRequest(SwipedSale(), MessageFormat.FD);
                // Parses the outgoing buffer back into a message, so the fields the adapter wrote
                // can be checked one by one.
                var sent = MessageFactory.Instance.ParseMessage(request.MessageBuffer, MessageFormat.FD, false);
                Assert.Equal("4111111111111111=2512101", sent.GetObjectValue(35));
                Assert.Equal("011", sent.GetObjectValue(22));
                Assert.Equal("MID000000000042", sent.GetObjectValue(42));
                Assert.Equal("000837000007" + "00043803000396C", sent.GetObjectValue(63));

                // SendMessage returns the switch's answer. The wait that follows fails the test if
                // the switch task has not finished within ten seconds.
                var answer = host.SendMessage(request);
                Assert.True(switchTask.Wait(TimeSpan.FromSeconds(10)));
                var response = new ExecuteTransactionRes();
                adapter.ConvertFromExternalResponse(answer, response);

                Assert.Equal("0210", response.MessageTypeID);
                Assert.Equal("00", response.ActionCode);
                Assert.Equal("Approved", response.Message);
                Assert.Equal("A1B2C3", response.ApprovalCode);
                Assert.Equal("000000000321", response.RetrievalRefNr);
                // Field 13 carries only month and day, so the expected year is taken from the
                // clock.
                Assert.Equal(new DateTime(DateTime.Now.Year, 3, 15, 10, 15, 30), response.DateTime);
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }

        [Fact]
        public void MpgsWebPaymentBecomesAPayRequestAndItsAnswerATransactionResult()
        {
            // With IsAuthCaptureMPGS false the adapter builds a pay request. IsWebRequest makes
            // the transaction source internet.
            var adapter = (HTTPMessagesAdapter)MessagesAdapter.CreateAdapter(MessageType.HTTPExternal, MessageFormat.MPGS);
            adapter.IsWebRequest = true;
            adapter.MerchantChannel = new FetchMerchantChannelRes { IsAuthCaptureMPGS = false };
            var sale = new ExecuteTransactionReq
            {
                MessageTypeID = "0200", ProcessingCode = "000000", AmountTrxn = "1250", TipAmount = "100",
                CurrencyCodeTrxn = "818", PAN = "5123450000000008", DateExpiration = "2512", cvv2 = "123"
            };

            var pay = (MPGSManualPayReq)adapter.ConvertToExternalRequest(sale, MessageFormat.MPGS);
            var json = Newtonsoft.Json.Linq.JObject.FromObject(pay);
            Assert.Equal(MPGSConstants.OperationPAY, (string)json["apiOperation"]);
            // The amount and the tip are summed and shown in major units: 1250 + 100 = 1350, and
            // 1350 / 100 = 13.5.
            Assert.Equal("13.5", (string)json["order"]["amount"]);
            Assert.Equal("EGP", (string)json["order"]["currency"]);
            Assert.Equal("5123450000000008", (string)json["sourceOfFunds"]["provided"]["card"]["number"]);
            // DateExpiration "2512" is split into month "12" and year "25".
            Assert.Equal("12", (string)json["sourceOfFunds"]["provided"]["card"]["expiry"]["month"]);
            Assert.Equal("25", (string)json["sourceOfFunds"]["provided"]["card"]["expiry"]["year"]);
            Assert.Equal(MPGSConstants.TransactionSourceInternet, pay.transaction.source);

            // Canned gateway answer. Its acquirerCode, authorizationCode, transactionIdentifier,
            // receipt, stan, acsEci and order status must each land on one field of the result.
            var answer = JsonConvert.DeserializeObject<MPGSRes>(
                "{\"result\":\"SUCCESS\",\"order\":{\"status\":\"CAPTURED\"},\"response\":{\"gatewayCode\":\"APPROVED\",\"acquirerCode\":\"00\",\"acquirerMessage\":\"Approved\"}," +
                "\"authorizationResponse\":{\"responseCode\":\"00\",\"stan\":\"4711\",\"transactionIdentifier\":\"TID123\"},\"transaction\":{\"id\":\"1\",\"authorizationCode\":\"654321\",\"receipt\":\"R998\"}," +
                "\"3DSecure\":{\"acsEci\":\"05\"}}");
            var result = new ExecuteTransactionRes();
            adapter.ConvertFromExternalResponse(answer, result);

            Assert.Equal("00", result.ActionCode);
            Assert.Equal("Approved", result.Message);
            Assert.Equal("654321", result.ApprovalCode);
            Assert.Equal("TID123", result.RetrievalRefNr);
            Assert.Equal("R998", result.TransactionNo);
            Assert.Equal("4711", result.SystemTraceNr);
            Assert.Equal("05", result.AcsEci);
            Assert.Equal("CAPTURED", result.orderStatus);
        }

        [Fact]
        public void MpgsWebAuthorizationCarriesTheCardsSecurityCodeAndA3DSPaymentItsAuthenticationStatus()
        {
            var adapter = (HTTPMessagesAdapter)MessagesAdapter.CreateAdapter(MessageType.HTTPExternal, MessageFormat.MPGS);
            adapter.IsWebRequest = true;
            // With IsAuthCaptureMPGS true, the card in the request carries the CVV as securityCode
            // and no sequenceNumber.
            adapter.MerchantChannel = new FetchMerchantChannelRes { IsAuthCaptureMPGS = true };
            var sale = new ExecuteTransactionReq
            {
                MessageTypeID = "0100", ProcessingCode = "000000", AmountTrxn = "1250", CurrencyCodeTrxn = "818", PAN = "5123450000000008", DateExpiration = "2512", cvv2 = "123",
                vpc_VerToken = "AAABBJg0VhI0VniQEjRWAAAAAAA=", vpc_3DSXID = "xid-1", vpc_3DSECI = "05", vpc_3DSenrolled = "Y", vpc_3DSstatus = "A"
            };

            var card = Newtonsoft.Json.Linq.JObject.FromObject(adapter.ConvertToExternalRequest(sale, MessageFormat.MPGS))["sourceOfFunds"]["provided"]["card"];
            Assert.Equal("123", (string)card["securityCode"]);
            Assert.Null((string)card["sequenceNumber"]);

            // The same adapter is reused with a new MerchantChannel, so the channel is read again
            // on each conversion. With Enforce3DSecure set, the vpc_3DSenrolled and vpc_3DSstatus
            // values appear under authentication.3ds1.
            adapter.MerchantChannel = new FetchMerchantChannelRes { IsAuthCaptureMPGS = false, Enforce3DSecure = true };
            var pay = Newtonsoft.Json.Linq.JObject.FromObject(adapter.ConvertToExternalRequest(sale, MessageFormat.MPGS));
            Assert.Equal("Y", (string)pay["authentication"]["3ds1"]["veResEnrolled"]);
            Assert.Equal("A", (string)pay["authentication"]["3ds1"]["paResStatus"]);
        }

        [Fact]
        public void UpgAnswersAreCopiedOntoTheSwitchsResponsesWithTheir3DSecureIdAndSystemTransactionId()
        {
            // The same adapter handles two answer types. A card answer's ThreeDSTxnId and
            // ThreeDSUrl become ThreeDSecureId and ThreeDSUrl. A UPG answer's SystemTxnId is
            // copied onto the UPGRes and stays on the answer as well.
            var adapter = new UPGMessagesAdapter();
            var card = new ExecuteTransactionRes();
            adapter.ConvertFromExternalResponse(new ExecuteUPGCardTransactionRes { ThreeDSUrl = "https://acs.example/3ds", ThreeDSTxnId = "3ds-4711" }, card);
            Assert.Equal("3ds-4711", card.ThreeDSecureId);
            Assert.Equal("https://acs.example/3ds", card.ThreeDSUrl);

            var answer = new ExecuteUPGTransactionRes { SystemTxnId = "998" };
            var upg = new Common.Message.IntegrationMessages.UPG.UPGRes();
            adapter.ConvertFromExternalResponse(answer, upg);
            Assert.Equal("998", upg.SystemTxnId);
            Assert.Equal("998", answer.SystemTxnId);
        }

        [Fact]
        public void HostsSavedByThePortalComeWithTheCommunicatorOfTheirFormatAFreshOneEachCall()
        {
            var service = new HostService();
            // Takes a new id first, so the host saved next does not collide with hosts from other
            // tests.
            int hostId = service.GetNewHostId(WithSession(new GetNewHostIdReq())).HostId;
            var saved = service.Save(WithSession(new SaveHostReq
            {
                Host = new Host { HostId = hostId, HostName = Unique("mpgs"), ServerIp1 = "127.0.0.1", ServerPort1 = 9200, CommunicationMessageFormatId = (int)MessageFormat.MPGS },
                HostBINs = new System.Collections.Generic.List<HostBINs>()
            }));
            Assert.Equal(SuccessEnum.Success, saved.Success);

            // Two lookups of the same id must give two communicator objects. Each must be an MPGS
            // communicator using HTTP, with ServerIP taken from ServerIp1.
            var first = MWServer.Instance.HostsFactory.GetHost(hostId);
            var second = MWServer.Instance.HostsFactory.GetHost(hostId);

            Assert.IsType<MPGSHostsCommunicator>(first);
            Assert.NotSame(first, second);
            Assert.Equal(MessageType.HTTPExternal, first.MessageType);
            Assert.Equal("127.0.0.1", first.ServerIP);
        }
    }
}
