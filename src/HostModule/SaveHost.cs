/*
 * Saves a host and keeps its BINs and transaction routes in step with the request. Execute first
 * rejects the request if any requested BIN belongs to another host, and fills a missing message
 * type from the chosen message format. It then saves the host and deletes, keeps or adds BINs,
 * creating routes through AddTransactionRoute for each bank linked to the host. AfterExecute then
 * re-initializes the shared MWServer instance.
 */
using Common.DbPropertyLayer;
using Common.Message.HostMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HostModule
{
    /// <summary>
    /// This is a SOLRANEX implementation class for Save Host (Insert or Update)
    /// </summary>
    public class SaveHost : SaveHost<SaveHostReq, SaveHostRes>
    { }

    /// <summary>
    /// This is a SOLRANEX implementation class for Save Host (Insert or Update)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public class SaveHost<T, R> : TransformOperationBase<T, R>
        where T : SaveHostReq, new()
        where R : SaveHostRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            if (requestParameter.HostBINs != null)
            {
                // Duplicate check: BINs owned by other hosts are intersected with the requested
                // BINs; e.g. if others own 411111 and 522222 and the request sends 522222 and
                // 600000, the failure lists 522222.
                var allBins = HostBINsDBHelper.SelectAllHostBIN();
                var existingBins = allBins.Where(s => s.HostRefID != requestParameter.Host.HostRefId).Select(x => x.BIN);
                var newBins = requestParameter.HostBINs.Select(x => x.BIN).ToArray();
                var duplicateBins = existingBins.Intersect(newBins).ToArray();

                if (duplicateBins.Length != 0)
                {
                    responseParameter.Success = SuccessEnum.Failure;
                    if (responseParameter.Errors == null)
                        responseParameter.Errors = new List<string>();

                    responseParameter.Errors.Add(
                        "The following BINs already exist: " +
                        string.Join(",", duplicateBins.Select(p => p.ToString()).ToArray())
                    );
                    // Returning here leaves the host and its BINs unsaved, with Success at
                    // Failure.
                    return;
                }
            }
            // When a message format is set but the message type is null or 0, the type is copied
            // from that format record.
            if (requestParameter.Host != null && (requestParameter.Host.CommunicationMessageFormatId != null && (requestParameter.Host.CommunicationMessageFormatId > 0) && (requestParameter.Host.CommuncationMessageTypeId == null || requestParameter.Host.CommuncationMessageTypeId == 0)))
            {
                var format = CommunicationMessageFormatDBHelper.GetCommunicationMessageFormat(Convert.ToInt32(requestParameter.Host.CommunicationMessageFormatId));
                requestParameter.Host.CommuncationMessageTypeId = format.MessageTypeId;
            }
            if (requestParameter.Host != null)
            {
                // The value returned by the save is used below as the host's reference id for the
                // bank lookup, new BINs and routes.
                responseParameter.HostId = HostsDBHelper.SaveHost(requestParameter.Host);
                if (requestParameter.HostBINs != null)
                {
                    List<long> bankIdsList = BankHostsDBHelper.GetBanksByHostRefId(responseParameter.HostId);

                    var existingHostBins = HostBINsDBHelper.SelectHostBINListByHostRefId(requestParameter.Host.HostRefId);
                    var allBinList = HostBINsDBHelper.SelectAllHostBIN();

                    // These are the stored BINs of this host, matched on the request's HostRefId;
                    // when there are none, the else branch saves every requested BIN as new.
                    var hostBins = allBinList.Where(x => x.HostRefID == requestParameter.Host.HostRefId);
                    if (hostBins.Any())
                    {
                        var existingBinIds = hostBins.Select(x => x.Id);
                        // Stored BIN ids missing from the request are deleted; e.g. stored ids 1,
                        // 2, 3 and request ids 2, 3 delete id 1.
                        var notExistingBinIds = existingBinIds.Except(requestParameter.HostBINs.Select(s => s.Id));

                        foreach (var id in notExistingBinIds)
                        {
                            HostBINsDBHelper.DeleteHostBINById(id);
                            foreach (var bankid in bankIdsList)
                            {
                                // Routes are removed per bank and host, not per BIN, so one
                                // deletion clears the routes of every BIN of the host for that
                                // bank.
                                TransactionRouteDBHelper.DeleteTransactionRoute(bankid, responseParameter.HostId);
                            }
                        }

                        // Because the route deletion is that wide, routes for the BINs that stay
                        // are recreated here whenever anything was deleted.
                        if (notExistingBinIds.Any())
                        {
                            foreach (var keptBin in hostBins.Where(x => !notExistingBinIds.Contains(x.Id)))
                            {
                                AddTransactionRoute(responseParameter, bankIdsList, keptBin.BIN);
                            }
                        }

                        // Requested BINs not yet stored for this host are saved with the new
                        // reference id and the current time, and get routes.
                        var notSavedBin = requestParameter.HostBINs.Select(s => s.BIN).Except(hostBins.Select(x => x.BIN));
                        foreach (var item in notSavedBin)
                        {
                            var hostBin = requestParameter.HostBINs.FirstOrDefault(x => x.BIN == item);
                            if (hostBin != null)
                            {
                                hostBin.HostRefID = responseParameter.HostId;
                                hostBin.CreateDate = DateTime.Now;
                                HostBINsDBHelper.SaveHostBINs(hostBin);
                            }
                            AddTransactionRoute(responseParameter, bankIdsList, item);
                        }
                    }
                    else
                    {
                        foreach (var bin in requestParameter.HostBINs)
                        {
                            bin.HostRefID = responseParameter.HostId;
                            bin.CreateDate = DateTime.Now;
                            HostBINsDBHelper.SaveHostBINs(bin);
                            AddTransactionRoute(responseParameter, bankIdsList, bin.BIN);
                        }
                    }
                }
            }
            responseParameter.Success = SuccessEnum.Success;
        }

        /// <summary>
        /// For each bank linked to the host, creates a route for the BIN only when no route exists
        /// for that BIN and bank, so repeated calls add no duplicates; a null or empty bank list
        /// does nothing.
        /// </summary>
        private void AddTransactionRoute(R responseParameter, List<long> bankIdsList, int item)
        {
            if (bankIdsList != null && bankIdsList.Count > 0)
            {
                foreach (long bankId in bankIdsList)
                {
                    var routeExists = TransactionRouteDBHelper.GetTransactionRoutes(item.ToString(), bankId, 0).Any();
                    if (!routeExists)
                    {
                        var transactionRoute = new TransactionRoute();
                        transactionRoute.BankId = bankId;
                        transactionRoute.Bin = item.ToString();
                        transactionRoute.HostRefId = responseParameter.HostId;
                        TransactionRouteDBHelper.SaveTransactionRoute(transactionRoute);
                    }
                }
            }
        }

        protected override void AfterExecute(T requestParameter, R responseParameter)
        {
            MWServer.Instance.InitMWServer(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath);
        }
    }
}
