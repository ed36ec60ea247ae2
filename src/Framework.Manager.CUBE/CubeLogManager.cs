/*
 * Writes event, portal, communication, exception and SMS logs, and most entries get a database row
 * whose ID and file index point into a dated text file. Each method that writes a file reads the
 * log root and size limit from configuration. It then calls CreateFolderAndFile to find today's
 * folder, the current file and the file number, builds a SaveData and hands it to SaveDataInFile,
 * which creates a new file, rolls over to the next file, appends, or sends the entry to a message
 * queue. Except for portal logs, the files hold comma-separated JSON objects with no enclosing
 * brackets, so a reader must wrap the content in brackets to parse it. Most failures are passed to
 * LogException; LogException and the portal logger fall back to an ErrorLog.txt file.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.CommnuicationLogMessages;
using Common.Message.SystemLogMessages;
using Framework.Interfaces;
using Hangfire;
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
using static Framework.Manager.Shared;
using Framework.Definitions;
using SOLRANEX.Security;

namespace Framework.Manager.CUBE
{
    /// <summary>
    /// Implements ILog with no instance fields, so separate instances share only the static lock
    /// objects.
    /// </summary>
    internal class CubeLogManager : ILog
    {
        #region private members

        public static readonly object logLock = new object();
        /// <summary>
        /// Because this lock is static, every LogException call in the process runs one at a time,
        /// whichever instance it is made through.
        /// </summary>
        public static readonly object exceptionLock = new object();

        #endregion private members
        #region public methods

        /// <summary>
        /// this method will write messages in txt file for every day
        /// </summary>
        /// <param name="eventData"></param>
        /// <param name="eventType"></param>
        /// <param name="eventSubType"></param>
        public void LogMessage(string eventData, int eventType, int eventSubType, DateTime? dateTime = null, bool enableMSMQ = false)
        {
            try
            {
                bool LogWriteEachEventAsRow = false;

                LogWriteEachEventAsRow = Convert.ToBoolean(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.SaveEventInCSVFile));

                ConfParameter SaveEventInCSVFile = ConfParamDBHelper.GetConfParameterByParamKey(0, ConfParameterConstants.SaveEventInCSVFile);

                string pathToSaveLogs = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PathToSaveLogs);
                int sizeOfFileToSaveLogs = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.SizeOfFileToSaveLogs));
                string pathLog;

                // The folder and file name come from the event type's enum name plus LOG. For
                // example, a value that casts to Error writes under
                // PathToSaveLogs/ErrorLOG/<day>/0_ErrorLOG.txt outside Live. A number with no enum
                // member gives its digits instead, such as 99LOG.
                string textName = ((LogEventType)(eventType)).ToString() + "LOG";

                pathLog = Path.Combine(pathToSaveLogs, textName);

                FileInfo myFile;
                string filePath = "";

                // fileNumber is the index of the file this entry will be written to, and it is
                // stored on the database row so the entry can be found later. path is today's
                // folder and filePath is the current file in it.
                int fileNumber = CreateFolderAndFile(out string path, out myFile, out filePath, pathLog, textName, sizeOfFileToSaveLogs);

                SystemLogOuterFileData systemLogFileData = new SystemLogOuterFileData();

                SystemEventLog log;
                // Error-type events get no database row: their text stays unencrypted and their
                // entry has no ID. Every other type is saved first as a SystemEventLog row, so the
                // generated ID can tag the file entry, and its text is passed through
                // RC5DataEncryption.EncryptData.
                if (!(eventType == (int)LogEventType.BrokerError || eventType == (int)LogEventType.Error || eventType == (int)LogEventType.HsmError || eventType == (int)LogEventType.ThirdPartyError))
                {
                    log = new SystemEventLog
                    {
                        DateTime = dateTime ?? DateTime.Now,
                        EventType = eventType,
                        EventSubType = eventSubType,
                        FileIndex = fileNumber
                    };

                    int SystemEventLogID = (int)SystemEventLogDBHelper.SaveSystemEventLog(log);

                    systemLogFileData = new SystemLogOuterFileData
                    {
                        ID = SystemEventLogID,
                        EventDateTime = dateTime ?? DateTime.Now,
                        EventData = RC5DataEncryption.EncryptData(eventData)
                    };
                }
                else
                {
                    systemLogFileData = new SystemLogOuterFileData()
                    {
                        EventDateTime = dateTime ?? DateTime.Now,
                        EventData = eventData
                    };
                }
                string eventTypeName = Enum.GetName(typeof(LogEventType), eventType);
                string eventSubTypeName = Enum.GetName(typeof(LogEventSubType), eventSubType);

                // The entry is wrapped in a one-element list, so the serializer emits [{...}].
                // SaveDataInFile strips the brackets so the entry fits the file's comma-separated
                // layout.
                List<SystemLogOuterFileData> logList = new List<SystemLogOuterFileData>() { systemLogFileData };
                string systemLogFileDataJson = JsonConvert.SerializeObject(logList);

                var saveData = new Shared.SaveData()
                {
                    FilePath = filePath,
                    Data = systemLogFileDataJson,
                    Textpath = textName,
                    SizeOfFileToSaveLogs = sizeOfFileToSaveLogs,
                    MyFile = myFile,
                    Path = path,
                    EnableMSMQ = enableMSMQ,
                    massageQueueType = MassageQueueType.LogMessage
                };
                SaveDataInFile(saveData);
            }
            catch (Exception exp)
            {
                // Any failure, such as a non-numeric size setting that makes Convert.ToInt32
                // throw, is recorded as an exception and is not thrown to the caller.
                LogException(exp);
            }
        }

        /// <summary>
        /// Writes portal logs under PathToSaveLogs/PortalLogs/&lt;day&gt;/&lt;actionName&gt;/, with
        /// one subfolder for each action name. The method awaits nothing, so all its work finishes
        /// on the caller's thread before the task is returned.
        /// </summary>
        public async Task LogMessage(StringBuilder data, string actionName, bool enableMSMQ = false)
        {
            try
            {
                string pathToSaveLogs = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PathToSaveLogs);
                string size = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.SizeOfFileToSaveLogs);
                // An empty size setting falls back to 512000 bytes; once a file is at or above
                // that size, the next entry starts the next numbered file.
                int sizeOfFileToSaveLogs = string.IsNullOrEmpty(size) ? 512000 : Convert.ToInt32(size);
                string pathLog = Path.Combine(pathToSaveLogs, "PortalLogs");
                string filePath = "";
                // Passing true adds the actionName subfolder inside the day folder, so each action
                // keeps its own numbering starting at 0.
                int fileNumber = CreateFolderAndFile(out string path, out FileInfo myFile, out filePath, pathLog, actionName, sizeOfFileToSaveLogs, true);

                string json = data.ToString();
                // EnableTask keeps the text exactly as given: brackets are not stripped and no
                // leading comma is added on append, so these files are not in the comma-separated
                // JSON layout the other logs use.
                var saveData = new Shared.SaveData()
                {
                    FilePath = filePath,
                    Textpath = actionName,
                    Data = json,
                    SizeOfFileToSaveLogs = sizeOfFileToSaveLogs,
                    MyFile = myFile,
                    Path = path,
                    EnableMSMQ = enableMSMQ,
                    EnableTask = true,
                    massageQueueType = MassageQueueType.LogMessage
                };
                SaveDataInFile(saveData);
            }
            catch (Exception e)
            {
                try
                {
                    // Failures go to ErrorLog.txt at the application root rather than to
                    // LogException. A failure of that write is ignored, so no error reaches the
                    // caller.
                    File.AppendAllText(System.Web.Hosting.HostingEnvironment.MapPath("~/ErrorLog.txt"), string.Format("At: {0}, {1}", DateTime.Now, e.ToString() + Environment.NewLine));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Starts LogCommunicationMessage on the thread pool and returns without waiting for it.
        /// result is never assigned, so the caller receives 0, not the new row's ID. Errors are
        /// handled inside the background call.
        /// </summary>
        public long LogCommunicationMessageAsync(
                                               string internalRequest = null,
                                               string internalResponse = null,
                                               string externalRequest = null,
                                               string externalResponse = null,
                                               long transactionLogId = 0,
                                               int? terminalNodeId = null,
                                               int? merchantRefId = null,
                                               int? messageTypeId = null,
                                               int? messageFormatId = null,
                                               int batchId = 0,
                                               string requestDateTime = null,
                                               long communicationLogId = 0,
                                               string serviceName = null,
                                               string internalRequestLogDateTime = null,
                                               string internalResponseLogDateTime = null,
                                               string externalRequestLogDateTime = null,
                                               string externalResponseLogDateTime = null,
                                               int? PWMSId = null,
                                               bool EnableMSMQ = false)
        {
            long result = 0;
            Task.Run(() => LogCommunicationMessage(internalRequest
                                           , internalResponse
                                           , externalRequest
                                           , externalResponse
                                           , transactionLogId
                                           , terminalNodeId
                                           , merchantRefId
                                           , messageTypeId
                                           , messageFormatId
                                           , batchId
                                           , requestDateTime
                                           , communicationLogId
                                           , serviceName
                                           , internalRequestLogDateTime
                                           , internalResponseLogDateTime
                                           , externalRequestLogDateTime
                                           , externalResponseLogDateTime
                                           , PWMSId
                                           , EnableMSMQ,
                                           isBackgroundJob: true));
            return result;
        }

        /// <summary>
        /// With communicationLogId 0, inserts a new row, appends a new file entry and returns the
        /// new ID. With a non-zero ID, updates that row and rewrites its existing entry in the
        /// files of the day the row was inserted. Returns 0 if an exception occurs, after logging
        /// it linked to communicationLogId.
        /// </summary>
        public long LogCommunicationMessage(
                                        string internalRequest = null,
                                        string internalResponse = null,
                                        string externalRequest = null,
                                        string externalResponse = null,
                                        long transactionLogId = 0,
                                        int? terminalNodeId = null,
                                        int? merchantRefId = null,
                                        int? messageTypeId = null,
                                        int? messageFormatId = null,
                                        int batchId = 0,
                                        string requestDateTime = null,
                                        long communicationLogId = 0,
                                        string serviceName = null,
                                        string internalRequestLogDateTime = null,
                                        string internalResponseLogDateTime = null,
                                        string externalRequestLogDateTime = null,
                                        string externalResponseLogDateTime = null,
                                        int? PWMSId = null,
                                        bool enableMSMQ = false,
                                        bool isBackgroundJob = false)
        {
            try
            {
                int maxRecordsInCommunicationLogFile = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MaxRecordsInCommunicationLogFile));
                string pathToSaveLogs = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PathToSaveLogs);
                string pathLog = "";
                int sizeOfFileToSaveLogs = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.SizeOfFileToSaveLogs));

                if (communicationLogId != 0)
                {
                    // The row update carries only the metadata passed in; the request and response
                    // bodies are merged into the file entry below.
                    CommunicationLog com = new CommunicationLog
                    {
                        Id = communicationLogId,
                        TransactionLogId = transactionLogId,
                        TerminalNodeId = terminalNodeId,
                        MerchantRefId = merchantRefId,
                        MessageTypeId = messageTypeId,
                        MessageFormatId = messageFormatId,
                        BatchId = batchId,
                        LastUpdateDate = DateTime.Now,
                        RequestDateTime = requestDateTime,
                        ServiceName = serviceName
                    };
                    CommunicationLogDBHelper.SaveCommunicationLog(com);

                    // The row is read back because the folder name depends on InsertionDate, which
                    // this caller does not supply; the insert path set it to the time of the first
                    // write.
                    CommunicationLog log = CommunicationLogDBHelper.GetCommunicationLog(communicationLogId);

                    string communicationLogFolderName = "CommunicationLog";

                    string communicationLogFolder;
                    communicationLogFolder = Path.Combine(pathToSaveLogs, communicationLogFolderName);

                    if (!Directory.Exists(communicationLogFolder))
                    {
                        Directory.CreateDirectory(communicationLogFolder);
                    }
                    // The day folder name is the year, then the month and day, each padded by hand
                    // to two digits. For example, month 3 and day 15 give the year followed by
                    // 0315, matching the names CreateFolderAndFile builds for new entries.
                    pathLog = Path.Combine(communicationLogFolder, log.InsertionDate.Value.Year.ToString() + (log.InsertionDate.Value.Month.ToString().Length > 1 ? log.InsertionDate.Value.Month.ToString() : "0" + log.InsertionDate.Value.Month.ToString()) + (log.InsertionDate.Value.Day.ToString().Length > 1 ? log.InsertionDate.Value.Day.ToString() : "0" + log.InsertionDate.Value.Day.ToString()));

                    if (!Directory.Exists(pathLog))
                    {
                        Directory.CreateDirectory(pathLog);
                    }

                    // Holds the incoming values to merge. Only the four message bodies,
                    // RequestDateTime and LastUpdateDate are copied onto the stored entry below;
                    // the other fields set here are not copied.
                    CommunicationLogOuterFileData systemLogFileData = new CommunicationLogOuterFileData
                    {
                        Id = communicationLogId,
                        InternalReq = internalRequest,
                        InternalRes = internalResponse,
                        ExternalReq = externalRequest,
                        ExternalRes = externalResponse,
                        RequestDateTime = com.RequestDateTime,
                        LastUpdateDate = com.LastUpdateDate,
                        InternalRequestLogDateTime = internalRequestLogDateTime,
                        InternalResponseLogDateTime = internalResponseLogDateTime,
                        ExternalRequestLogDateTime = externalRequestLogDateTime,
                        ExternalResponseLogDateTime = externalResponseLogDateTime,
                        PWMSId = PWMSId
                    };
                    // Lists the day folder's files so they can be searched for the entry whose Id
                    // equals communicationLogId.
                    string[] files = Directory.GetFiles(pathLog);

                    foreach (var file in files)
                    {
                        // Makes up to three read attempts, 500 ms apart. FileShare.ReadWrite lets
                        // the read go ahead while another writer holds the file open. If all three
                        // attempts fail, json stays empty and parses as an empty list.
                        bool readFile = false;
                        byte fileReadingCnt = 0;
                        var json = string.Empty;
                        // if another thread is writing in this file, repeat reading till it finishes writing
                        while (!readFile && fileReadingCnt < 3)
                        {
                            try
                            {
                                fileReadingCnt++;
                                using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    json = fs.ReadToEnd();
                                    fs.Close();
                                }
                                readFile = true;
                            }
                            catch (Exception)
                            {
                                Thread.Sleep(500);
                                readFile = false;
                            }
                        }
                        int index = 0;
                        // Wrapping the comma-separated objects in brackets turns them into a JSON
                        // array; for example, {..},{..} becomes [{..},{..}]. A null result falls
                        // back to an empty list.
                        List<CommunicationLogOuterFileData> systemLogFileDataList = JsonConvert.DeserializeObject<List<CommunicationLogOuterFileData>>("[" + json + "]") ?? new List<CommunicationLogOuterFileData>();
                        // Removes at most one null element, so the lambda in Find below does not
                        // read Id from a null entry.
                        systemLogFileDataList.Remove(null);
                        index = systemLogFileDataList.IndexOf(systemLogFileDataList.Find(p => p.Id == communicationLogId));
                        if (index >= 0)
                        {
                            // Each field is replaced only when the new value is non-empty. A call
                            // that carries just the response therefore keeps the request logged by
                            // an earlier call.
                            systemLogFileDataList[index].RequestDateTime = string.IsNullOrEmpty(systemLogFileData.RequestDateTime) ? systemLogFileDataList[index].RequestDateTime : systemLogFileData.RequestDateTime;
                            systemLogFileDataList[index].LastUpdateDate = string.IsNullOrEmpty(systemLogFileData.LastUpdateDate.Value.ToString()) ? systemLogFileDataList[index].LastUpdateDate : systemLogFileData.LastUpdateDate;
                            systemLogFileDataList[index].InternalReq = string.IsNullOrEmpty(systemLogFileData.InternalReq) ? systemLogFileDataList[index].InternalReq : systemLogFileData.InternalReq;
                            systemLogFileDataList[index].InternalRes = string.IsNullOrEmpty(systemLogFileData.InternalRes) ? systemLogFileDataList[index].InternalRes : systemLogFileData.InternalRes;
                            systemLogFileDataList[index].ExternalReq = string.IsNullOrEmpty(systemLogFileData.ExternalReq) ? systemLogFileDataList[index].ExternalReq : systemLogFileData.ExternalReq;
                            systemLogFileDataList[index].ExternalRes = string.IsNullOrEmpty(systemLogFileData.ExternalRes) ? systemLogFileDataList[index].ExternalRes : systemLogFileData.ExternalRes;

                            var systemLogFileDataJson = JsonConvert.SerializeObject(systemLogFileDataList);
                            // Serializes the whole list and removes its brackets to restore the
                            // file's layout. The file is then rewritten in full, not appended to.
                            systemLogFileDataJson = systemLogFileDataJson.Replace("[", "").Replace("]", "");

                            if (enableMSMQ)
                            {
                                // When the queue is enabled, the full rewritten content and the
                                // file path are sent to the queue and the file itself is not
                                // touched.
                                MessageQueueLogs.SendMessage(systemLogFileDataJson, file, LogType.writing, MassageQueueType.LogCommunicationMessage);
                            }
                            else
                            {
                                bool writeFile = false;
                                byte fileWritingCnt = 0;
                                // if another thread is writing in this file, repeat writing till it finishes writing
                                while (!writeFile && fileWritingCnt < 3)
                                {
                                    try
                                    {
                                        fileWritingCnt++;
                                        // StreamWriter on a path overwrites the file. Up to three
                                        // attempts are made, 500 ms apart; after three failures
                                        // the loop ends without writing.
                                        using (StreamWriter writer = new StreamWriter(file))
                                        {
                                            writer.Write(systemLogFileDataJson);
                                            writer.Close();
                                        }
                                        writeFile = true;
                                    }
                                    catch (Exception)
                                    {
                                        Thread.Sleep(500);
                                        writeFile = false;
                                    }
                                }
                            }
                        }
                        return com.Id;
                    }
                }
                else
                {
                    var communicationLogFolder = Path.Combine(pathToSaveLogs, "CommunicationLog");
                    pathLog = "";
                    FileInfo myFile;
                    string filePath = "";

                    // pathLog receives today's folder under CommunicationLog, and fileNumber is
                    // the number of the file this entry will be written to.
                    int fileNumber = CreateFolderAndFile(out pathLog, out myFile, out filePath, communicationLogFolder, "CommunicationLog", sizeOfFileToSaveLogs);

                    // InsertionDate is set here, and the update path later reads it to find this
                    // entry's day folder. A transactionLogId of 0 is stored as null. In Live, the
                    // row also records the file-name prefix used in that environment's file names.
                    CommunicationLog log = new CommunicationLog
                    {
                        TransactionLogId = transactionLogId == 0 ? (long?)null : transactionLogId,
                        TerminalNodeId = terminalNodeId,
                        MerchantRefId = merchantRefId,
                        MessageTypeId = messageTypeId,
                        MessageFormatId = messageFormatId,
                        BatchId = batchId != 0 ? batchId : 0,
                        InsertionDate = DateTime.Now,
                        LastUpdateDate = DateTime.Now,
                        RequestDateTime = requestDateTime,
                        ServiceName = serviceName,
                        FileIndex = fileNumber,
                        FilePrefix = Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Live.ToString() ? GeneralUtilities.GetLogsFilePrefix() : string.Empty
                    };

                    // The row is saved first so its generated ID can identify the file entry that
                    // follows.
                    long communicationLogID = CommunicationLogDBHelper.SaveCommunicationLog(log);
                    CommunicationLogOuterFileData systemLogFileData = new CommunicationLogOuterFileData
                    {
                        Id = communicationLogID,
                        InternalReq = internalRequest,
                        InternalRes = internalResponse,
                        ExternalReq = externalRequest,
                        ExternalRes = externalResponse,
                        RequestDateTime = log.RequestDateTime,
                        LastUpdateDate = log.LastUpdateDate,
                        InternalRequestLogDateTime = internalRequestLogDateTime,
                        InternalResponseLogDateTime = internalResponseLogDateTime,
                        ExternalRequestLogDateTime = externalRequestLogDateTime,
                        ExternalResponseLogDateTime = externalResponseLogDateTime,
                        PWMSId = PWMSId
                    };

                    List<CommunicationLogOuterFileData> systemLogFileDataList = new List<CommunicationLogOuterFileData>() { systemLogFileData };
                    string systemLogFileDataJson = JsonConvert.SerializeObject(systemLogFileDataList);

                    var saveData = new Shared.SaveData()
                    {
                        FilePath = filePath,
                        Data = systemLogFileDataJson,
                        Textpath = "CommunicationLog",
                        SizeOfFileToSaveLogs = sizeOfFileToSaveLogs,
                        MyFile = myFile,
                        Path = pathLog,
                        EnableMSMQ = enableMSMQ,
                        massageQueueType = MassageQueueType.LogCommunicationMessage
                    };
                    SaveDataInFile(saveData);

                    return communicationLogID;
                }
            }
            catch (Exception ex)
            {
                // The exception row is linked to this communication log only when
                // communicationLogId is above 0.
                LogException(ex, communicationLogId);
            }
            return 0;
        }

        /// <summary>
        /// Saves an ExceptionLog row, then writes the exception's details as a file entry tagged
        /// with that row's ID. Returns the ID, or -1 for a null exception or any failure.
        /// </summary>
        public long LogException(Exception exception, long communicationLogId = 0, bool enableMSMQ = false, string ip = null)
        {
            // Holding the static lock makes the file-number lookup, the row save and the file
            // write for one exception finish before another exception logged through this class
            // begins.
            lock (exceptionLock)
            {
                try
                {
                    string pathToSaveLogs = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PathToSaveLogs);
                    int sizeOfFileToSaveLogs = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.SizeOfFileToSaveLogs));

                    // The null check comes after the configuration reads, so a failing read is
                    // caught and also returns -1.
                    if (exception == null)
                        return -1;

                    {
                        string exceptionLogFolder = Path.Combine(pathToSaveLogs, "ExceptionLog");
                        FileInfo myFile;
                        string textName = "ExceptionLog";
                        string pathLog = "";
                        string filePath = "";

                        // Exceptions go under an ExceptionLog folder in the log root, with the
                        // same day subfolder and numbered files as the other logs.
                        int fileNumber = CreateFolderAndFile(out pathLog, out myFile, out filePath, exceptionLogFolder, textName, sizeOfFileToSaveLogs);

                        ExceptionLog exceptionLog = new ExceptionLog
                        {
                            DateTime = DateTime.Now,
                        };
                        // Only a positive ID links the exception to a communication log; 0 leaves
                        // the link unset.
                        if (communicationLogId > 0)
                        {
                            exceptionLog.CommunicationLogId = communicationLogId;
                        }

                        exceptionLog.FileIndex = fileNumber;
                        exceptionLog.FilePrefix = Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Live.ToString() ? GeneralUtilities.GetLogsFilePrefix() : string.Empty;
                        long exceptionLogId = ExceptionLogDBHelper.SaveExceptionLog(exceptionLog);

                        // The IP is appended to the message text; when ip is null the message
                        // still ends in " -- IP: ".
                        ExceptionLogOuterFileData systemLogFileData = new ExceptionLogOuterFileData
                        {
                            Id = exceptionLogId,
                            ExceptionDateTime = exceptionLog.DateTime,
                            Message = exception.Message + " -- IP: " + ip,
                            Source = exception.Source,
                            StackTrace = exception.StackTrace,
                            ExceptionType = exception.GetType().ToString()
                        };
                        // The inner exception is stored as its full ToString text, which includes
                        // its own message and stack trace.
                        if (exception.InnerException != null)
                        {
                            systemLogFileData.InnerException = exception.InnerException.ToString();
                        }
                        List<ExceptionLogOuterFileData> systemLogFileDataList = new List<ExceptionLogOuterFileData>() { systemLogFileData };
                        string systemLogFileDataJson = JsonConvert.SerializeObject(systemLogFileDataList);

                        var saveData = new Shared.SaveData()
                        {
                            FilePath = filePath,
                            Data = systemLogFileDataJson,
                            Textpath = textName,
                            SizeOfFileToSaveLogs = sizeOfFileToSaveLogs,
                            MyFile = myFile,
                            Path = pathLog,
                            EnableMSMQ = enableMSMQ,
                            massageQueueType = MassageQueueType.LogException
                        };
                        SaveDataInFile(saveData);
                        return exceptionLogId;
                    }
                }
                catch (Exception e)
                {
                    try
                    {
                        try
                        {
                            // Fallback when logging itself fails: the serialized exception is
                            // appended to ErrorLog.txt, resolved through the current HTTP request.
                            // Outside a request the path is null, so the append throws and the
                            // error is dropped. LogException is not called again here, so a
                            // failure cannot recurse.
                            File.AppendAllText(System.Web.HttpContext.Current?.Server?.MapPath("ErrorLog.txt"), string.Format("At: {0}, {1}", DateTime.Now, JsonConvert.SerializeObject(e) + Environment.NewLine));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    catch
                    {
                    }
                }
                // Reached only when the try block throws, because its success path returns the row
                // ID.
                return -1;
            }
        }

        public long LogException(string error, Exception innerException, long communicationLogId = 0, string ip = null, bool enableMSMQ = false)
        {
            // The new Exception is never thrown, so its StackTrace is null. The caller's context
            // survives only in the message and in the inner exception's text.
            Exception exception = new Exception(error, innerException);
            return LogException(exception, communicationLogId, enableMSMQ, ip);
        }

        /// <summary>
        /// With a positive smsLogId, only that row's status is updated and the other arguments are
        /// ignored. Otherwise a new row is inserted with the current time and the API enum's name.
        /// Returns the row ID, or -1 after logging any failure; no file is written.
        /// </summary>
        public long LogSMS(SMSAPIType api, string toMobileNumber = null, string sms = null, string status = null, long smsLogId = 0, long? BankId = null)
        {
            try
            {
                if (smsLogId > 0)
                {
                    SmsLog exist = SmsLogDBHelper.GetSMSLog(smsLogId);
                    exist.Status = status;
                    SmsLogDBHelper.SaveSMSLog(exist);
                    return smsLogId;
                }
                else
                {
                    SmsLog log = new SmsLog
                    {
                        ToMobileNumber = toMobileNumber,
                        SMS = sms,
                        Status = status,
                        API = api.ToString(),
                        BankId = BankId,
                        DateTime = DateTime.Now
                    };
                    long id = SmsLogDBHelper.SaveSMSLog(log);
                    return id;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return -1;
        }

        /// <summary>
        /// this method to create path, Folder and File  for the logs" EX Time Service and etc
        /// </summary>
        /// <param name="path"></param>
        /// <param name="myFile"></param>
        /// <param name="filePath"></param>
        /// <param name="folderpath"></param>
        /// <param name="textName"></param>
        /// <param name="sizeOfFileToSaveLogs"></param>
        /// <param name="Task"></param>
        /// <returns></returns>
        public int CreateFolderAndFile(out string path, out FileInfo myFile, out string filePath, string folderpath, string textName, int? sizeOfFileToSaveLogs, bool Task = false)
        {
            // Returns the number of the file the next entry will go to, using the same rule as
            // SaveDataInFile: the newest file's number, plus one once that file has reached the
            // size limit. For example, a newest file 2_ExceptionLog.txt at 600000 bytes with a
            // 512000 limit returns 3; at 100000 bytes it returns 2; an empty folder returns 0.
            int fileNumber = 0;
            if (!Directory.Exists(folderpath))
            {
                Directory.CreateDirectory(folderpath);
            }

            // The day folder is named from the local clock as the year plus zero-padded month and
            // day. Entries after midnight therefore start a new folder, and numbering restarts at
            // 0.
            path = Path.Combine(folderpath, DateTime.Now.Year.ToString() + (DateTime.Now.Month.ToString().Length > 1 ? DateTime.Now.Month.ToString() : "0" + DateTime.Now.Month.ToString()) + (DateTime.Now.Day.ToString().Length > 1 ? DateTime.Now.Day.ToString() : "0" + DateTime.Now.Day.ToString()));

            // The Task flag adds a textName subfolder, so each portal action keeps its own
            // numbered files.
            if (Task)
            {
                path = Path.Combine(path, textName);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }


            DirectoryInfo di = new DirectoryInfo(path);
            // The most recently written file in the folder is taken as the current file, and null
            // means the folder has no files yet.
            myFile = di.GetFiles().Any() ? di.GetFiles().OrderByDescending(f => f.LastWriteTime).First() : null;
            filePath = "";
            if (myFile == null)
            {
                // With no files yet, the first name starts with 0_ and includes the environment's
                // prefix in Live; elsewhere it is, for example, 0_CommunicationLog.txt.
                if (Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Live.ToString())
                {
                    filePath = Path.Combine(path, "0_" + GeneralUtilities.GetLogsFilePrefix() + "_" + textName + ".txt");
                }
                else
                {
                    filePath = Path.Combine(path, "0_" + textName + ".txt");
                }
            }
            else
            {
                filePath = Path.Combine(path, myFile.Name);
            }

            // This is false when the folder was empty, so myFile is read below only when it was
            // found, and the number stays 0 otherwise.
            if (File.Exists(filePath))
            {
                // The number is the text before the first underscore, so every file in the folder
                // must start with digits and an underscore or Convert.ToInt32 throws.
                int fileIndex = myFile.Name.IndexOf("_");
                fileNumber = Convert.ToInt32(myFile.Name.Substring(0, fileIndex));
                long fileSize = new FileInfo(filePath).Length;
                // sizeOfFileToSaveLogs is nullable; if it is null, the comparison is false and the
                // number does not advance.
                if (fileSize >= sizeOfFileToSaveLogs)
                {
                    fileNumber++;
                }

            }
            return fileNumber;
        }

        /// <summary>
        /// this method to save data in File or create this File and save these data in the file
        /// </summary>
        /// <param name="saveData"></param>
        public void SaveDataInFile(Shared.SaveData saveData)
        {
            // There are three cases. If the file does not exist yet, it is created with this
            // entry. If it has reached the size limit, the entry starts the next numbered file in
            // saveData.Path. Otherwise the entry is appended. With EnableMSMQ, each case sends the
            // data and the target path to the message queue instead of writing.
            if (!File.Exists(saveData.FilePath))
            {
                bool writeFile = false;
                byte fileWritingCnt = 0;
                // if another thread is writing in this file, repeat writing till it finishes writing
                while (!writeFile && fileWritingCnt < 3)
                {
                    try
                    {
                        if (!saveData.EnableTask)
                        {
                            // Except for portal logs, the serializer's list brackets are stripped
                            // so the file holds bare objects.
                            saveData.Data = saveData.Data.Replace("[", "").Replace("]", "");
                        }
                        if (saveData.EnableMSMQ)
                        {
                            MessageQueueLogs.SendMessage(saveData.Data, saveData.FilePath, LogType.writing, saveData.massageQueueType);
                            break;
                        }
                        // The counter is increased only after the queue check, because the queue
                        // path leaves through break. Up to three write attempts are made, 500 ms
                        // apart.
                        fileWritingCnt++;
                        // File.CreateText overwrites any file that appeared after the existence
                        // check above.
                        using (StreamWriter writer = File.CreateText(saveData.FilePath))
                        {
                            writer.Write(saveData.Data);
                            writer.Close();
                        }
                        writeFile = true;
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(500);
                        writeFile = false;
                    }
                }
            }
            else
            {
                //read the file length
                long logLength = new FileInfo(saveData.FilePath).Length;

                //If the file length reached the max allowed length, write the log in a new file
                if (logLength >= saveData.SizeOfFileToSaveLogs)
                {
                    int fileIndex = saveData.MyFile.Name.IndexOf("_");
                    // The next number is one more than the current file's prefix. For example,
                    // 4_ErrorLOG.txt rolls over to 5_ErrorLOG.txt, with the Live prefix inserted
                    // after the number and underscore.
                    int fileNumber = Convert.ToInt32(saveData.MyFile.Name.Substring(0, fileIndex)) + 1;
                    bool writeFile = false;
                    byte fileWritingCnt = 0;
                    // if another thread is writing in this file, repeat writing till it finishes writing
                    while (!writeFile && fileWritingCnt < 3)
                    {
                        try
                        {
                            fileWritingCnt++;
                            string fileName = string.Empty;
                            if (Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Live.ToString())
                            {
                                fileName = fileNumber.ToString() + "_" + GeneralUtilities.GetLogsFilePrefix() + "_" + saveData.Textpath + ".txt";
                            }
                            else
                            {
                                fileName = fileNumber.ToString() + "_" + saveData.Textpath + ".txt";
                            }

                            if (!saveData.EnableTask)
                            {
                                saveData.Data = saveData.Data.Replace("[", "").Replace("]", "");
                            }
                            if (saveData.EnableMSMQ)
                            {
                                MessageQueueLogs.SendMessage(saveData.Data, Path.Combine(saveData.Path, fileName), LogType.writing, saveData.massageQueueType);
                                fileWritingCnt = 3;
                                break;
                            }
                            using (StreamWriter writer = File.CreateText(Path.Combine(saveData.Path, fileName)))
                            {
                                writer.Write(saveData.Data);
                                writer.Close();
                            }
                            writeFile = true;
                        }
                        catch (Exception)
                        {
                            Thread.Sleep(500);
                            writeFile = false;
                        }
                    }
                }
                else
                {
                    if (!saveData.EnableTask)
                    {
                        // Appended entries get a leading comma so the file stays a comma-separated
                        // list; portal logs are appended as given.
                        saveData.Data = "," + saveData.Data.Replace("[", "").Replace("]", "");
                    }
                    if (saveData.EnableMSMQ)
                    {
                        MessageQueueLogs.SendMessage(saveData.Data, saveData.FilePath, LogType.writing, saveData.massageQueueType);
                    }
                    else
                    {
                        //Write the log in the existing log file
                        using (StreamWriter writer = File.AppendText(saveData.FilePath))
                        {
                            // The append has no retries, so an error here propagates to the
                            // caller's catch.
                            writer.Write(saveData.Data);
                            writer.Close();
                        }
                    }
                }
            }
        }
        #endregion public methods
    }
}
