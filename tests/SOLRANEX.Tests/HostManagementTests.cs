/*
 * Runs HostService end to end against the test database. Each case saves hosts through the
 * service, sometimes links them to banks by writing BankHosts rows directly, and then checks the
 * service's reads together with the database and the running MWServer. Every request passes
 * through WithSession, so it carries a session. The helpers build hosts the way the portal form
 * sends them, save them with BIN lists and read the BINs back through Fetch. Random BINs,
 * GUID-based names and fresh banks keep each case apart from rows left behind by other cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.HostMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The portal's upkeep of the hosts (switches and gateways) and their card BINs.</summary>
    public class HostManagementTests
    {
        private static readonly Random random = new Random();
        private readonly HostService service = new HostService();

        /// <summary>
        /// xUnit builds a new instance for each [Fact], so TestServer.Start is called before every
        /// case and each case gets its own HostService.
        /// </summary>
        public HostManagementTests()
        {
            TestServer.Start();
        }

        private static int NewBin()
        {
            // Next's upper bound is exclusive, so the result is an eight-digit number from
            // 10000000 to 99999998.
            return random.Next(10000000, 99999999);
        }

        private static long AssignToBank(int hostRefId, long bankId)
        {
            // Links a host to a bank outside HostService and returns the new BankHosts row id.
            // Both statements go in one call so LAST_INSERT_ID reads the insert made on the same
            // connection. The route checks and ValidateHostWithMerchant depend on this link.
            return Scalar<long>("INSERT INTO BankHosts (HostRefId, BankId, CreateDate) VALUES (@hostRefId, @bankId, NOW(3)); SELECT LAST_INSERT_ID();", new { hostRefId, bankId });
        }

        /// <summary>A host as the portal's form sends it: a message format chosen, its message type left to the job.</summary>
        private static Host NewHost(long? bankId = null, int? hostId = null, string name = null)
        {
            // HostRefId and the message type are left unset, so the save has to assign the
            // reference id and fill in the type. The default name is "host" plus the first ten hex
            // characters of a GUID, which is unique enough to fetch the host by name.
            return new Host
            {
                HostId = hostId, HostName = name ?? "host" + Guid.NewGuid().ToString("N").Substring(0, 10), ServerIp1 = "127.0.0.1", ServerPort1 = 9100,
                CommunicationMessageFormatId = (int)MessageFormat.ISO8583, BankId = bankId
            };
        }

        /// <summary>A saved host as the portal's form sends it back for a change.</summary>
        private static Host Edited(Host saved, int hostRefId)
        {
            // Builds a fresh object instead of reusing the saved one, copying only the bank, host
            // id and name. The update therefore looks like a new form keyed by HostRefId.
            var host = NewHost(saved.BankId, saved.HostId, saved.HostName);
            host.HostRefId = hostRefId;
            return host;
        }

        private SaveHostRes Save(Host host, params int[] bins)
        {
            // Each BIN becomes a HostBINs with only BIN set. With no bins given, an empty list is
            // sent, not null.
            return service.Save(WithSession(new SaveHostReq { Host = host, HostBINs = bins.Select(b => new HostBINs { BIN = b }).ToList() }));
        }

        private int SaveNew(Host host, params int[] bins)
        {
            var response = Save(host, bins);
            // Checking for success and a positive id here lets every caller treat the returned
            // HostId as the HostRefId of the new row.
            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.True(response.HostId > 0);
            return response.HostId;
        }

        private List<int> BinsOf(int hostRefId)
        {
            // Returns the BINs in Fetch's order, which the first case shows is ascending.
            // Comparisons of a single BIN therefore need no sorting, while comparisons of two BINs
            // must sort.
            return service.Fetch(WithSession(new FetchHostReq { HostRefId = hostRefId })).HostBINsList.Select(b => b.BIN).ToList();
        }

        [Fact]
        public void SaveThenFetchReturnsTheHostWithItsBinsAndTheServerHoldsTheNewHost()
        {
            var host = NewHost();
            int[] bins = { NewBin(), NewBin() };

            int id = SaveNew(host, bins);
            var byRefId = service.Fetch(WithSession(new FetchHostReq { HostRefId = id }));
            var byName = service.Fetch(WithSession(new FetchHostReq { HostName = host.HostName }));

            Assert.Equal(SuccessEnum.Success, byRefId.Success);
            Assert.Equal(host.HostName, byRefId.Host.HostName);
            // The host was sent without a message type, so ISOExternal here is the value the
            // service filled in on save.
            Assert.Equal((int)MessageType.ISOExternal, byRefId.Host.CommuncationMessageTypeId);
            // Fetch returns the BINs in ascending order. For example, saving 55555555 and then
            // 22222222 reads back as 22222222, 55555555.
            Assert.Equal(bins.OrderBy(b => b), byRefId.HostBINsList.Select(b => b.BIN));
            Assert.Equal(id, byName.Host.HostRefId);
            // Saving also updates the in-memory host list of the running MWServer, not just the
            // Hosts table.
            Assert.Equal(host.HostName, MWServer.Instance.HostsFactory.HostsList.Single(h => h.HostRefId == id).HostName);
        }

        [Fact]
        public void SaveWithOtherBinsReplacesTheBinsAndRoutesTheNewOnesForTheBanksOfTheHost()
        {
            long bankId = NewBank();
            int oldBin = NewBin(), newBin = NewBin();
            var host = NewHost();
            int id = SaveNew(host, oldBin);
            AssignToBank(id, bankId);

            // The same HostRefId is sent with a different BIN list. This replaces the host's BINs
            // rather than adding to them.
            var response = Save(Edited(host, id), newBin);

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(new List<int> { newBin }, BinsOf(id));
            // The bank is new, so GROUP_CONCAT over its routes must give exactly one
            // "bin|hostRefId" pair, such as "12345678|42". The old BIN's route is gone and the new
            // BIN routes to this host.
            Assert.Equal(newBin + "|" + id, Scalar<string>("SELECT GROUP_CONCAT(CONCAT(Bin, '|', HostRefId)) FROM TransactionRoutes WHERE BankId = @bankId", new { bankId }));
        }

        [Fact]
        public void SaveOfAHostAsFetchedKeepsItsChangeAndTheRoutesOfTheBinsItKeeps()
        {
            long bankId = NewBank();
            int keptBin = NewBin(), droppedBin = NewBin();
            var host = NewHost();
            int id = SaveNew(host);
            AssignToBank(id, bankId);
            // Gives the host two BINs while it is already linked to the bank, so both BINs have
            // routes before the change being checked.
            Save(Edited(host, id), keptBin, droppedBin);
            var fetched = service.Fetch(WithSession(new FetchHostReq { HostRefId = id }));
            // Apart from the name, the fetched object is sent back exactly as Fetch filled it. The
            // save must therefore accept every field Fetch returns.
            fetched.Host.HostName = Unique("renamed");

            // Only the fetched HostBINs entry for keptBin is sent, along with whatever other
            // fields Fetch set on it. Leaving droppedBin out must remove that BIN and its route.
            var response = service.Save(WithSession(new SaveHostReq { Host = fetched.Host, HostBINs = fetched.HostBINsList.Where(b => b.BIN == keptBin).ToList() }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(fetched.Host.HostName, service.Fetch(WithSession(new FetchHostReq { HostRefId = id })).Host.HostName);
            Assert.Equal(new List<int> { keptBin }, BinsOf(id));
            Assert.Equal(keptBin + "|" + id, Scalar<string>("SELECT GROUP_CONCAT(CONCAT(Bin, '|', HostRefId)) FROM TransactionRoutes WHERE BankId = @bankId", new { bankId }));
        }

        [Fact]
        public void SaveRefusesBinsThatAnotherHostHasButNotTheHostsOwn()
        {
            int bin = NewBin();
            var first = NewHost();
            int id = SaveNew(first, bin);
            var second = NewHost();

            // The second host brings one fresh BIN and one the first host already holds. The whole
            // save is refused, not just the clashing BIN.
            var refused = Save(second, NewBin(), bin);
            // Re-saving the first host with its own fetched BINs has to pass the duplicate check.
            // This shows the check ignores BINs that already belong to the host being saved.
            var resaved = service.Save(WithSession(new SaveHostReq
            {
                Host = Edited(first, id), HostBINs = service.Fetch(WithSession(new FetchHostReq { HostRefId = id })).HostBINsList
            }));

            Assert.Equal(SuccessEnum.BusinessError, refused.Success);
            // The clashing BIN is appended to the fixed text. With a single clash, the message
            // ends with just that BIN.
            Assert.Equal("The following BINs already exist: " + bin, refused.Errors.Single());
            // No Hosts row exists under the refused host's name, so the refusal comes before
            // anything is written.
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Hosts WHERE HostName = @name", new { name = second.HostName }));
            Assert.Equal(SuccessEnum.Success, resaved.Success);
            Assert.Equal(new List<int> { bin }, BinsOf(id));
        }

        [Fact]
        public void GetNewHostIdGivesTheLowestHostIdNoHostUses()
        {
            // HostId is a separate field from the HostRefId key, as the fetch by HostId at the end
            // of this case shows.
            int free = service.GetNewHostId(WithSession(new GetNewHostIdReq())).HostId;

            Assert.True(free > 0);
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Hosts WHERE HostId = @free", new { free }));
            // The count of distinct HostIds in 1..free-1 equals free-1 only when every one of
            // those ids is taken. For example, free = 5 needs 1, 2, 3 and 4 all in use, which
            // proves free is the lowest gap.
            Assert.Equal(free - 1, Scalar<int>("SELECT COUNT(DISTINCT HostId) FROM Hosts WHERE HostId BETWEEN 1 AND @last", new { last = free - 1 }));

            // Saving a host with the proposed id takes that id, so the next proposal must differ.
            int id = SaveNew(NewHost(hostId: free));

            Assert.NotEqual(free, service.GetNewHostId(WithSession(new GetNewHostIdReq())).HostId);
            Assert.Equal(id, service.Fetch(WithSession(new FetchHostReq { HostId = free })).Host.HostRefId);
        }

        [Fact]
        public void FetchAllReturnsEveryHostTheHostsOfABankOrTheGateways()
        {
            long bankId = NewBank(), otherBankId = NewBank();
            int own = SaveNew(NewHost(bankId));
            int assigned = SaveNew(NewHost());
            AssignToBank(assigned, bankId);
            var gatewayHost = NewHost();
            // A MIGS-enabled gateway linked only to the second bank. It must appear in the gateway
            // and MIGS/MPGS lists but not in the first bank's list.
            gatewayHost.IsGateway = true;
            gatewayHost.IsMigsEnabled = true;
            int gateway = SaveNew(gatewayHost);
            AssignToBank(gateway, otherBankId);

            var all = service.FetchAll(WithSession(new FetchAllHostReq())).Hosts.Select(h => h.HostRefId).ToList();
            var ofBank = service.FetchAll(WithSession(new FetchAllHostReq { BankId = bankId })).Hosts.Select(h => h.HostRefId).ToList();
            var gateways = service.FetchAll(WithSession(new FetchAllHostReq { IsGetway = true })).Hosts.Select(h => h.HostRefId).ToList();
            var migsMpgs = service.FetchAll(WithSession(new FetchAllHostReq { IsGetway = true, IsMIGSMPGS = true })).HostsMigsMpgs;

            // Other cases leave hosts behind, so the unfiltered list is only checked to include
            // the three new ones.
            Assert.Subset(new HashSet<int>(all), new HashSet<int> { own, assigned, gateway });
            // The bank is new, so its list holds exactly the host saved with BankId and the host
            // linked through BankHosts, in that order.
            Assert.Equal(new List<int> { own, assigned }, ofBank);
            Assert.Contains(gateway, gateways);
            Assert.DoesNotContain(own, gateways);
            // HostsMigsMpgs entries carry the bank the gateway is linked to, so the gateway's
            // entry must show otherBankId.
            Assert.Contains(migsMpgs, h => h.HostRefId == gateway && h.BankId == otherBankId);
        }

        [Fact]
        public void SearchPagesAndSortsTheHostsOfABank()
        {
            long bankId = NewBank();
            // The shared unique prefix means the three names sort only among themselves.
            string prefix = "srch" + Guid.NewGuid().ToString("N").Substring(0, 6);
            SaveNew(NewHost(bankId, name: prefix + "b"));
            SaveNew(NewHost(bankId, name: prefix + "c"));
            SaveNew(NewHost(bankId, name: prefix + "a"));

            // DisplayStart is a zero-based offset. Sorted descending the names are c, b, a, so
            // skipping one and taking two gives b then a. TotalCount still counts all three.
            var response = service.Search(WithSession(new SearchHostReq { BankId = bankId, SortCol = "HostName", SortDir = "desc", DisplayStart = 1, DisplayLength = 2 }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(3, response.TotalCount);
            Assert.Equal(new[] { prefix + "b", prefix + "a" }, response.Hosts.Select(h => h.HostName).ToArray());
        }

        [Fact]
        public void ValidateHostWithMerchantTellsWhetherAMerchantAccountOfTheBankGoesThroughTheHost()
        {
            long bankId = NewBank();
            int host = SaveNew(NewHost());
            // The BankHosts row id is kept because the MiGS account below points at this bank-host
            // link, not at the host itself.
            long bankHostId = AssignToBank(host, bankId);
            int otherHost = SaveNew(NewHost());
            AssignToBank(otherHost, bankId);
            int merchantRefId = Scalar<int>("INSERT INTO Merchants (MerchantName, BankId) VALUES ('Host merchant', @bankId); SELECT LAST_INSERT_ID();", new { bankId });
            // Only the first host's link gets a merchant account. The second host shares the bank
            // but has no account through it.
            Execute("INSERT INTO MiGSAccounts (MerchantRefId, BankHostId) VALUES (@merchantRefId, @bankHostId)", new { merchantRefId, bankHostId });

            var attached = service.ValidateHostWithMerchant(WithSession(new ValidateHostWithMerchantReq { BankId = (int)bankId, HostRefId = host }));
            var notAttached = service.ValidateHostWithMerchant(WithSession(new ValidateHostWithMerchantReq { BankId = (int)bankId, HostRefId = otherHost }));

            Assert.Equal(SuccessEnum.Success, attached.Success);
            Assert.True(attached.isAttachedToMerchant);
            Assert.False(notAttached.isAttachedToMerchant);
        }
    }
}
