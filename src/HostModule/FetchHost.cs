/*
 * Looks up one host by reference id, host id or name, then loads that host's BIN list, and returns
 * both in the response.
 */
using Common.Message.HostMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System.Collections.Generic;

namespace HostModule
{
    /// <summary>
    /// This is a SOLRANEX implementation class for Fetch Host
    /// </summary>
    public class FetchHost : FetchHost<FetchHostReq, FetchHostRes>
    { }

    /// <summary>
    /// This is a SOLRANEX implementation class for Fetch Host
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public class FetchHost<T, R> : TransformOperationBase<T, R>
        where T : FetchHostReq, new()
        where R : FetchHostRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The lookup order is a positive HostRefId first, then a positive HostId, else
            // HostName; e.g. HostRefId 0 and HostId 12 calls GetHostByHostId(12).
            if (requestParameter.HostRefId > 0)
                responseParameter.Host = HostsDBHelper.GetHost(requestParameter.HostRefId);
            else if (requestParameter.HostId > 0)
                responseParameter.Host = HostsDBHelper.GetHostByHostId(requestParameter.HostId);
            else
                responseParameter.Host = HostsDBHelper.GetHostByName(requestParameter.HostName);

            // BINs are fetched by the found host's HostRefId rather than the request's, so lookups
            // by id or name still get them; a null list becomes empty.
            if (responseParameter.Host != null)
            {
                var hosBinslList = HostBINsDBHelper.SelectHostBINListByHostRefId(responseParameter.Host.HostRefId);
                responseParameter.HostBINsList = (hosBinslList != null) ? hosBinslList : new List<Common.DbPropertyLayer.HostBINs>();
            }

            // Success is set even when no host matched; in that case Host is null and HostBINsList
            // is left unset.
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
