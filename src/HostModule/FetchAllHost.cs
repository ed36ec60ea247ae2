/*
 * Answers a fetch-all-hosts request by picking one database query from the request: the hosts of
 * one bank when BankId is positive, otherwise gateways only, gateways plus a separate MIGS/MPGS
 * list, or every host. The chosen lists go into the response, and Success is set on each path.
 */
using Common.Message.HostMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace HostModule
{
    /// <summary>
    /// This is a SOLRANEX implementation class for Fetch All Host
    /// </summary>
    public class FetchAllHost : FetchAllHost<FetchAllHostReq, FetchAllHostRes>
    { }

    /// <summary>
    /// This is a SOLRANEX implementation class for Fetch All Host
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public class FetchAllHost<T, R> : TransformOperationBase<T, R>
        where T : FetchAllHostReq, new()
        where R : FetchAllHostRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // A positive BankId takes priority over the gateway flags, which are only read when
            // BankId is zero or negative.
            if (requestParameter.BankId > 0)
            {
			    var getHosts = HostsDBHelper.GetAllHostsByBank(requestParameter.BankId);
                // A null result from the bank query becomes an empty list, so Hosts is never null
                // on this path; the other paths assign the helper's result as it comes.
                if (getHosts == null)
                    responseParameter.Hosts = new System.Collections.Generic.List<Common.DbPropertyLayer.Host>();
                else
                    responseParameter.Hosts = getHosts;

                responseParameter.Success = SuccessEnum.Success;
            }
            else {
            if (requestParameter.IsGetway && requestParameter.IsMIGSMPGS==false)
            {
                responseParameter.Hosts = HostsDBHelper.GetAllGetways();                
                responseParameter.Success = SuccessEnum.Success;

            }
            else if(requestParameter.IsGetway && requestParameter.IsMIGSMPGS == true)
            {
                responseParameter.Hosts = HostsDBHelper.GetAllGetways();
                responseParameter.HostsMigsMpgs = HostsDBHelper.GetAllGetwaysMigsMpgs();
                responseParameter.Success = SuccessEnum.Success;
            }
            else 
            {
                responseParameter.Hosts = HostsDBHelper.GetAllHosts();                
                responseParameter.Success = SuccessEnum.Success;

            }
        }
        }
    }
}
