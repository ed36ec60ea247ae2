/*
 * Runs a host search and can also produce a CSV export of the results. Execute starts the search
 * on a worker task. For an export it returns without waiting while the task goes on to
 * CallGetAndSaveExportFile. GetExportFile turns the response's Hosts into CSV text.
 */
using Common.Message.HostMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace HostModule
{
    /// <summary>
    /// This is a SOLRANEX implementation class for Search Host
    /// </summary>
    public class SearchHost : SearchHost<SearchHostReq, SearchHostRes>
    { }

    /// <summary>
    /// This is a SOLRANEX implementation class for Search Host
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public class SearchHost<T, R> : TransformOperationBase<T, R>
        where T : SearchHostReq, new()
        where R : SearchHostRes, new()
    {
        public override string ReportFileName
        {
            get { return "HostReport"; }
        }

        public override bool IsApplyUnicode
        {
            get { return false; }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var task = Task.Run(() =>
            {
                int totalCount = 0;
                responseParameter.Hosts = HostsDBHelper.SearchHosts(requestParameter);
                // The total is taken from the first row's TotalCount field; no rows gives 0.
                if (responseParameter.Hosts.Count > 0)
                    totalCount = responseParameter.Hosts.First().TotalCount;
                responseParameter.TotalCount = totalCount;

                if (requestParameter.IsForExport)
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
            });

            // Only non-export calls wait, so their Hosts and TotalCount are filled on return;
            // export calls set Success before the search may have finished.
            if (!requestParameter.IsForExport)
                task.Wait();

            responseParameter.Success = SuccessEnum.Success;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            var tran = from h in responseParameter.Hosts
                       select new
                       {
                           // Gateway rows are labelled Getway and others Host, which fills the
                           // Type column of the header below.
                           Ref_ID = h.HostRefId,
                           Host_ID = h.HostId,
                           Host_Name = h.HostName,
                           Server_IP1 = h.ServerIp1,
                           Server_Port1 = h.ServerPort1,
                           Server_IP2 = h.ServerIp2,
                           Server_Port2 = h.ServerPort2,
                           SSL = h.IsSslEnabled,
                           Type = h.IsGateway ? "Getway" : "Host"
                       };

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Ref_ID,Host_ID,Host_Name,Server_IP1,Server_Port1,Server_IP2,Server_Port2,SSL,Type");
            // An empty result yields a CSV with just the header line; values are written as they
            // are, comma-separated in header order.
            if (tran.Any())
            {
                if (tran.ToList().Count > 0)
                {
                    foreach (var rec in tran)
                    {
                        sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}", rec.Ref_ID, rec.Host_ID, rec.Host_Name, rec.Server_IP1, rec.Server_Port1, rec.Server_IP2, rec.Server_Port2, rec.SSL, rec.Type));
                    }
                }
            }
            return sb;
        }
    }
}
