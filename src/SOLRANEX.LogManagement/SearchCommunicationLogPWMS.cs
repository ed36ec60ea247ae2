/*
 * Forwards a communication-log search to a remote host. It copies the request's date range,
 * merchant, terminal, paging, sorting and id fields into a CommunicationLogSearchExtReq, signs it
 * with a secure hash, sends it through PWMSCommunicator and copies the returned total and log list
 * back. A null reply or a reply with Success false becomes a SOLRANEXBusinessException. The
 * success flag on responseParameter is not set here.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.IntegrationMessages.PWMS;
using Common.Message.TahweelMessages;
using Framework.Core;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Collections.Generic;

namespace SOLRANEX.LogManagement
{
    public class SearchCommunicationLogPWMS : SearchCommunicationLogPWMS<CommunicationLogSearchPWMSReq, CommunicationLogSearchPWMSRes> { }
    public class SearchCommunicationLogPWMS<T, R> : TransformOperationBase<T, R>
       where T : CommunicationLogSearchPWMSReq, new()
       where R : CommunicationLogSearchPWMSRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // prepare integration request
            CommunicationLogSearchExtReq request = new CommunicationLogSearchExtReq()
            {
                //Data
                DateFrom = requestParameter.DateFrom,
                DateTo = requestParameter.DateTo,
                MerchantId = requestParameter.MerchantId,
                TerminalId = requestParameter.TerminalId,

                //PipelineMessage
                ChannelId = CubePwmsChannelId,

                //Search
                DisplayLength = requestParameter.DisplayLength,
                DisplayStart = requestParameter.DisplayStart,
                SortCol = requestParameter.SortCol,
                SortDir = requestParameter.SortDir,
                CurrentPage = requestParameter.CurrentPage,


                PWMSId = requestParameter.PWMSId,
                Scheme = requestParameter.Scheme,
                ClientId = requestParameter.ClientId,
                TahweelMID = requestParameter.TahweelMID,
            };

            //secure hash
            System.Collections.Generic.Dictionary<string, string> dataPairs = new System.Collections.Generic.Dictionary<string, string>();
            // Only the channel id goes into the hash input, so the hash is the same for every
            // search on this channel and does not cover the search fields.
            dataPairs.Add(SecureHashKeys.ChannelId.ToString(), request.ChannelId.ToString());

            string secureHashRawData = SecureHashGenerator.ComposeData(dataPairs);

            // The composed key/value text is hashed with CubePwmsSecretKey, and the result travels
            // in the request's SecureHash field.
            request.SecureHash = SecureHash.GenerateSecureHash(secureHashRawData, CubePwmsSecretKey);

            CommunicationLogSearchExtRes response = PWMSCommunicator.Instance.SendRequest<CommunicationLogSearchExtRes>(request, PWMSCommunicatorActions.SearchCommunicationLog, Common.Constants.CUBELang.EN);

            // A null reply is reported as a server connection error, while a failed reply passes
            // its own Message into the exception.
            if (response == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.ServerConnectionError);
            }
            if (!response.Success)
            {
                throw new SOLRANEXBusinessException(response.Message);
            }

            // Total and rows are copied as returned, with no reshaping of the remote list.
            responseParameter.TotalCount = response.TotalCount;
            responseParameter.Logs = response.Logs;

        }

    }
}
