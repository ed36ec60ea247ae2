/*
 * Searches exception logs in the database on a background task, then fills each row's message,
 * source, stack trace, exception type and inner exception from log files on disk, matching entries
 * by Id. The path is built from the configured PathToSaveLogs, an ExceptionLog folder, a
 * year-month-day folder from the row's date, and a file name built from the row's FileIndex. On
 * export requests the task also calls CallGetAndSaveExportFile, and GetExportFile turns the rows
 * into CSV. Execute waits for the task only on non-export requests.
 */
using Common.Constants;
using Common.Message.CommnuicationLogMessages;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using NuGet;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SOLRANEX.LogManagement
{
    public class SearchExceptionLog : SearchExceptionLog<Common.Message.CommnuicationLogMessages.SearchExceptionLogReq, Common.Message.CommnuicationLogMessages.SearchExceptionLogRes> { }
    public class SearchExceptionLog<T, R> : TransformOperationBase<T, R>
       where T : Common.Message.CommnuicationLogMessages.SearchExceptionLogReq, new()
       where R : Common.Message.CommnuicationLogMessages.SearchExceptionLogRes, new()
    {
        public override string ReportFileName => "ExceptionLog";

        protected override void Execute(T requestParameter, R responseParameter)
        {
            #region Read Data From Files and Complete The Object Logs
            Task fillCommunicationLogsTask = Task.Run(() =>
            {
                int totalCount = 0;
                responseParameter.Logs = ExceptionLogDBHelper.SearchExceptionLogs(requestParameter);
                if (responseParameter.Logs != null && responseParameter.Logs.Count > 0)
                {
                    totalCount = responseParameter.Logs.First().TotalCount;
                    // When PathToSaveLogs is empty or whitespace, no file is read and rows keep
                    // only their database fields.
                    var pathToSaveLogs = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PathToSaveLogs);
                    string fileCompleteName = string.Empty;
                    foreach (var item in responseParameter.Logs)
                    {
                        //file name
                        if (!string.IsNullOrWhiteSpace(pathToSaveLogs))
                        {
                            // Month and day are zero-padded by hand: month 3 and day 7 give a
                            // folder named with the year followed by 0307.
                            fileCompleteName = Path.Combine(pathToSaveLogs, "ExceptionLog",

                                item.DateTime.Year.ToString() +
                                (item.DateTime.Month.ToString().Length > 1 ? item.DateTime.Month.ToString() : ("0" + item.DateTime.Month.ToString()))
                                + (item.DateTime.Day.ToString().Length > 1 ? item.DateTime.Day.ToString() : ("0" + item.DateTime.Day.ToString()))
                            );

                            // In the Designer environment the GetLogsFilePrefix value sits between
                            // index and name, as in 5_<prefix>_ExceptionLog.txt; elsewhere the
                            // name is 5_ExceptionLog.txt.
                            if (Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Designer.ToString())
                            {
                                fileCompleteName = Path.Combine(fileCompleteName,
                                item.FileIndex.ToString() + "_" +
                                GeneralUtilities.GetLogsFilePrefix() + "_" + "ExceptionLog" + ".txt");
                            }
                            else
                            {
                                fileCompleteName = Path.Combine(fileCompleteName,
                           item.FileIndex.ToString() + "_" + "ExceptionLog" + ".txt");
                            }
                            if (File.Exists(fileCompleteName))
                            {

                                string txtContent = string.Empty;
                                bool done = false;
                                int attempts = 0;
                                // The file is opened with FileShare.ReadWrite, and up to three
                                // attempts are made 500 ms apart; after three failures txtContent
                                // stays empty.
                                while (!done && attempts < 3)
                                {
                                    try
                                    {
                                        attempts++;
                                        using (FileStream fs = File.Open(fileCompleteName,
                                             FileMode.Open,
                                             FileAccess.Read, FileShare.ReadWrite))
                                        {
                                            txtContent = fs.ReadToEnd();
                                            fs.Close();
                                        }
                                        done = true;
                                    }
                                    catch (Exception)
                                    {
                                        Thread.Sleep(500);
                                        done = false;
                                    }
                                }


                                try
                                {
                                    // The content is wrapped in brackets so it parses as one JSON
                                    // array, which fits a file of comma-separated objects; empty
                                    // content gives an empty list.
                                    var commLogs = JsonConvert.DeserializeObject<List<ExceptionLogOuterFileData>>("[" + txtContent + "]") ?? new List<ExceptionLogOuterFileData>();

                                    // Removes one null entry, if present, before the lookup by Id.
                                    commLogs.Remove(null);

                                    // With duplicate Ids the first matching entry supplies the
                                    // fields; with no match the row keeps its database values.
                                    var obj = commLogs.IndexOf(commLogs.Find(p => p.Id == item.Id));
                                    if (obj >= 0)
                                    {
                                        item.Message = commLogs[obj].Message;
                                        item.Source = commLogs[obj].Source;
                                        item.StackTrace = commLogs[obj].StackTrace;
                                        item.ExceptionType = commLogs[obj].ExceptionType;
                                        item.InnerException = commLogs[obj].InnerException;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Parse or copy failures are logged, and the loop goes on to
                                    // the next row, so one bad file does not stop the search.
                                    LogManager.LogException(ex, 0, null);
                                }



                            }

                        }




                    }
                }

                responseParameter.TotalCount = totalCount;

                // Unlike SearchAuditDetailsLog, the export file is only produced for export
                // requests.
                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }


            });

            // An export request returns with Success set while the search and file reading may
            // still be running.
            if (!requestParameter.IsForExport)
            {
                fillCommunicationLogsTask.Wait();
            }
            #endregion

            responseParameter.Success = Framework.Definitions.SuccessEnum.True;



        }


        /// <summary>
        /// Returns an empty builder unless IsForExport is set; otherwise it writes a header and one
        /// line per row with Id, Source, Message and StackTrace.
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
                        // Commas are stripped only from Message; Source and StackTrace pass only
                        // through UnicodeSpecialCharacters, and blank values become empty columns.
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
