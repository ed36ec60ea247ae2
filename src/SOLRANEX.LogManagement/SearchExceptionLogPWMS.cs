/*
 * Sends an exception-log search to a remote host. The date range and paging fields go into an
 * ExceptionLogExtReq signed over the channel id, and the reply's total and rows are copied back.
 * On export requests CallGetAndSaveExportFile is then called. Everything runs synchronously, so
 * the export always sees the remote rows. GetExportFile writes the same four-column CSV as
 * SearchExceptionLog. A null or failed reply raises a SOLRANEXBusinessException before any rows
 * are stored.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message;
using Common.Message.IntegrationMessages.PWMS;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SOLRANEX.LogManagement
{
    public class SearchExceptionLogPWMS : SearchExceptionLogPWMS<Common.Message.CommnuicationLogMessages.SearchExceptionLogReq, Common.Message.CommnuicationLogMessages.SearchExceptionLogRes> { }
    public class SearchExceptionLogPWMS<T, R> : TransformOperationBase<T, R>
       where T : Common.Message.CommnuicationLogMessages.SearchExceptionLogReq, new()
       where R : Common.Message.CommnuicationLogMessages.SearchExceptionLogRes, new()
    {
        public override string ReportFileName => "ExceptionLog";

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // prepare integration request
            ExceptionLogExtReq request = new ExceptionLogExtReq()
            {
                //Data
                DateFrom = requestParameter.DateFrom,
                DateTo = requestParameter.DateTo,

                //PipelineMessage
                ChannelId = CubePwmsChannelId,

                //Search
                DisplayLength = requestParameter.DisplayLength,
                DisplayStart = requestParameter.DisplayStart,
                SortCol = requestParameter.SortCol,
                SortDir = requestParameter.SortDir,
                CurrentPage = requestParameter.CurrentPage
            };

            //secure hash
            System.Collections.Generic.Dictionary<string, string> dataPairs = new System.Collections.Generic.Dictionary<string, string>();
            // Only the channel id is hashed, so the signature does not cover the date range or
            // paging fields.
            dataPairs.Add(SecureHashKeys.ChannelId.ToString(), request.ChannelId.ToString());

            string secureHashRawData = SecureHashGenerator.ComposeData(dataPairs);

            request.SecureHash = SecureHash.GenerateSecureHash(secureHashRawData, CubePwmsSecretKey);

            ExceptionLogExtRes response = PWMSCommunicator.Instance.SendRequest<ExceptionLogExtRes>(request, PWMSCommunicatorActions.SearchExceptionLog, Common.Constants.CUBELang.EN);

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

            responseParameter.TotalCount = response.TotalCount;
            responseParameter.Logs = response.Logs;

            // The rows are already stored on responseParameter at this point, so the export is
            // built from the remote results.
            if (requestParameter.IsForExport)
            {
                CallGetAndSaveExportFile(requestParameter, responseParameter);
            }

        }

        /// <summary>
        /// Yields an empty builder when IsForExport is false, even if rows exist.
        /// </summary>
        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            StringBuilder recordsPrintText = new StringBuilder();

            if (requestParameter.IsForExport)
            {
                recordsPrintText.AppendLine("Ticket_No,Source,Message,Stack_Trace");


                if (responseParameter.Logs != null && responseParameter.Logs.ToList().Count > 0)
                {
                    int lineNumber = 0;
                    foreach (var item in responseParameter.Logs)
                    {
                        lineNumber++;
                        // Commas are removed from Message only; blank Source, Message or
                        // StackTrace values become empty columns.
                        recordsPrintText.AppendLine(string.Format("{0},{1},{2},{3}",

                            item.Id,

                            string.IsNullOrWhiteSpace(item.Source) ? string.Empty : item.Source.UnicodeSpecialCharacters(),
                            string.IsNullOrWhiteSpace(item.Message) ? string.Empty : item.Message.Replace(",", "").UnicodeSpecialCharacters(),
                            string.IsNullOrWhiteSpace(item.StackTrace) ? string.Empty : item.StackTrace.UnicodeSpecialCharacters()
                            ));

                    }
                }
            }

            return recordsPrintText;
        }
    }
}
