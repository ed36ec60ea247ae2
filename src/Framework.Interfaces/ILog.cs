/*
 * Declares the logging contract for plain event messages, request and response exchanges with
 * their timestamps, exceptions, SMS sends, and log data written into files. Most members also take
 * an enableMSMQ flag.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Framework.Definitions;
using Framework.Manager;

namespace Framework.Interfaces
{
    /// <summary>
    /// Writes the system event, communication, exception and SMS logs.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// The synchronous overload takes a numeric event type and subtype. The other takes a
        /// StringBuilder and an action name and returns a Task for the caller to await.
        /// </summary>
        void LogMessage(string eventData, int eventType, int eventSubType, DateTime? dateTime = null, bool enableMSMQ = false);

        Task LogMessage(StringBuilder data, string actionName, bool enableMSMQ = false);

        /// <summary>
        /// Every parameter has a default, so callers name only the parts of an exchange they have.
        /// The flag is spelled EnableMSMQ here but enableMSMQ in the next overload, which matters
        /// for callers using named arguments.
        /// </summary>
        long LogCommunicationMessageAsync(string internalRequest = null, string internalResponse = null, string externalRequest = null,
            string externalResponse = null, long transactionLogId = 0, int? terminalNodeId = null, int? merchantRefId = null,
            int? messageTypeId = null, int? messageFormatId = null, int batchId = 0, string requestDateTime = null,
            long communicationLogId = 0, string serviceName = null, string internalRequestLogDateTime = null,
            string internalResponseLogDateTime = null, string externalRequestLogDateTime = null,
            string externalResponseLogDateTime = null, int? PWMSId = null, bool EnableMSMQ = false);

        long LogCommunicationMessage(string internalRequest = null, string internalResponse = null, string externalRequest = null,
            string externalResponse = null, long transactionLogId = 0, int? terminalNodeId = null, int? merchantRefId = null,
            int? messageTypeId = null, int? messageFormatId = null, int batchId = 0, string requestDateTime = null,
            long communicationLogId = 0, string serviceName = null, string internalRequestLogDateTime = null,
            string internalResponseLogDateTime = null, string externalRequestLogDateTime = null,
            string externalResponseLogDateTime = null, int? PWMSId = null, bool enableMSMQ = false, bool isBackgroundJob = false);

        /// <summary>
        /// The two LogException overloads put enableMSMQ and ip in different orders, so positional
        /// arguments must follow the order of the overload being called.
        /// </summary>
        long LogException(Exception exception, long communicationLogId = 0, bool enableMSMQ = false, string ip = null);

        long LogException(string error, Exception innerException, long communicationLogId = 0, string ip = null, bool enableMSMQ = false);

        long LogSMS(SMSAPIType api, string toMobileNumber = null, string sms = null, string status = null, long smsLogId = 0, long? BankId = null);

        int CreateFolderAndFile(out string path, out FileInfo myFile, out string filePath, string folderpath, string textName, int? sizeOfFileToSaveLogs, bool Task = false);

        void SaveDataInFile(Shared.SaveData saveData);
    }
}
