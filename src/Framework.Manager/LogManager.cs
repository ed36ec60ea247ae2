/*
 * Static facade that sends every log call to one shared ILog instance, so no caller holds a logger
 * of its own. The general methods pass their arguments through unchanged and return what the
 * logger returns. The overloads in the region map the parameter names their callers use onto the
 * full communication-log signature. Parameters they do not map are left at the defaults of that
 * signature. Each of these overloads also fixes enableMSMQ to false.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Framework.Definitions;
using Framework.Interfaces;
using Framework.Manager.CUBE;

namespace Framework.Manager
{
    /// <summary>
    /// The logging facade the operations call; it hands on to CubeLogManager.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every method below; each call
        /// goes through this one instance.
        /// </summary>
        private static readonly ILog Logger = new CubeLogManager();

        public static void LogMessage(string eventData, int eventType, int eventSubType, DateTime? dateTime = null, bool enableMSMQ = false)
        {
            Logger.LogMessage(eventData, eventType, eventSubType, dateTime, enableMSMQ);
        }

        /// <summary>A message with the level or kind its caller names (any enum of levels, or none).</summary>
        public static void LogMessage(string eventData, object level = null, int eventSubType = 0)
        {
            // The arguments are string, int, int, so this binds to the overload above, not to
            // itself. A null level gives event type 0, and an enum value gives its underlying
            // number; for example, LogEntryType.Warning gives 3.
            LogMessage(eventData, level == null ? 0 : Convert.ToInt32(level), eventSubType);
        }

        public static Task LogMessage(StringBuilder data, string actionName, bool enableMSMQ = false)
        {
            return Logger.LogMessage(data, actionName, enableMSMQ);
        }

        /// <summary>
        /// Full synchronous form: every column of the communication log is optional and named, so
        /// callers set only what they know.
        /// </summary>
        public static long LogCommunicationMessage(string internalRequest = null, string internalResponse = null, string externalRequest = null,
            string externalResponse = null, long transactionLogId = 0, int? terminalNodeId = null, int? merchantRefId = null,
            int? messageTypeId = null, int? messageFormatId = null, int batchId = 0, string requestDateTime = null,
            long communicationLogId = 0, string serviceName = null, string internalRequestLogDateTime = null,
            string internalResponseLogDateTime = null, string externalRequestLogDateTime = null,
            string externalResponseLogDateTime = null, int? PWMSId = null, bool enableMSMQ = false)
        {
            return Logger.LogCommunicationMessage(internalRequest, internalResponse, externalRequest, externalResponse, transactionLogId,
                terminalNodeId, merchantRefId, messageTypeId, messageFormatId, batchId, requestDateTime, communicationLogId, serviceName,
                internalRequestLogDateTime, internalResponseLogDateTime, externalRequestLogDateTime, externalResponseLogDateTime, PWMSId, enableMSMQ);
        }

        /// <summary>
        /// Despite its name, this returns the logger's long result directly rather than a Task.
        /// </summary>
        public static long LogCommunicationMessageAsync(string internalRequest = null, string internalResponse = null, string externalRequest = null,
            string externalResponse = null, long transactionLogId = 0, int? terminalNodeId = null, int? merchantRefId = null,
            int? messageTypeId = null, int? messageFormatId = null, int batchId = 0, string requestDateTime = null,
            long communicationLogId = 0, string serviceName = null, string internalRequestLogDateTime = null,
            string internalResponseLogDateTime = null, string externalRequestLogDateTime = null,
            string externalResponseLogDateTime = null, int? PWMSId = null, bool enableMSMQ = false)
        {
            return Logger.LogCommunicationMessageAsync(internalRequest, internalResponse, externalRequest, externalResponse, transactionLogId,
                terminalNodeId, merchantRefId, messageTypeId, messageFormatId, batchId, requestDateTime, communicationLogId, serviceName,
                internalRequestLogDateTime, internalResponseLogDateTime, externalRequestLogDateTime, externalResponseLogDateTime, PWMSId, enableMSMQ);
        }

        #region The answer of a logged call, added to its communication log under the names its callers give

        /// <summary>The answer of a host to a call, with its time (extendedMessageTime), as the mVisa reversals log it.</summary>
        public static long LogCommunicationMessage(string internalRequest, string internalResponse, string externalRequest,
            string externalResponse, long transactionLogId, int? terminalNodeId, int? merchantRefId, int? messageTypeId,
            int? messageFormatId, int batchId, string requestDateTime, long communicationLogId, string serviceName,
            string internalRequestLogDateTime, string internalResponseLogDateTime, string externalRequestLogDateTime, string extendedMessageTime)
        {
            // All 19 arguments are given positionally, so only the full overload fits.
            // extendedMessageTime lands in the externalResponseLogDateTime slot, and PWMSId is
            // left null.
            return LogCommunicationMessage(internalRequest, internalResponse, externalRequest, externalResponse, transactionLogId, terminalNodeId,
                merchantRefId, messageTypeId, messageFormatId, batchId, requestDateTime, communicationLogId, serviceName,
                internalRequestLogDateTime, internalResponseLogDateTime, externalRequestLogDateTime, extendedMessageTime, null, false);
        }

        /// <summary>The answer to a wallet request (the request and caller as the portal's request log names them).</summary>
        public static long LogCommunicationMessageAsync(string requestData, string responseData, string remoteAddress, string remoteHost,
            long operationId, int? portalUserId, int? appUserId, int? agentUserId, int? terminalNodeId, int? isCubeRequest,
            string activityTypeId, long communicationLogId, string appUsername)
        {
            // requestData and responseData become the internal request and response, and
            // operationId becomes transactionLogId. The address, host, user, activity and username
            // arguments are not passed on.
            return LogCommunicationMessageAsync(requestData, responseData, transactionLogId: operationId, terminalNodeId: terminalNodeId,
                communicationLogId: communicationLogId, enableMSMQ: false);
        }

        public static long LogCommunicationMessageAsync(string internalRequest, string internalResponse, long nextCommunicatinLogId)
        {
            // nextCommunicatinLogId is stored as communicationLogId, with every other column at
            // its default.
            return LogCommunicationMessageAsync(internalRequest, internalResponse, communicationLogId: nextCommunicatinLogId, enableMSMQ: false);
        }

        public static long LogCommunicationMessageAsync(string internalRequest, string internalResponse, string externalRequest,
            string externalResponse, long transactionLogId, long messageId)
        {
            // messageId is stored as communicationLogId. The named enableMSMQ keeps this call
            // bound to the full overload.
            return LogCommunicationMessageAsync(internalRequest, internalResponse, externalRequest, externalResponse, transactionLogId,
                communicationLogId: messageId, enableMSMQ: false);
        }

        public static long LogCommunicationMessageAsync(long communicationLogId, string targetMessage)
        {
            // Without the named enableMSMQ, this call would bind to the (long?, string, long)
            // overload below instead of the full one. The message is logged as the internal
            // response, with no internal request.
            return LogCommunicationMessageAsync(null, targetMessage, communicationLogId: communicationLogId, enableMSMQ: false);
        }

        public static long LogCommunicationMessageAsync(long? communicationMessageId, string destinationMessageXml, long communicationLogId)
        {
            // A null communicationMessageId is stored as transactionLogId 0.
            return LogCommunicationMessageAsync(null, destinationMessageXml, transactionLogId: communicationMessageId ?? 0,
                communicationLogId: communicationLogId, enableMSMQ: false);
        }

        public static long LogCommunicationMessageAsync(string internalRequest, string internalResponse, string externalRequest,
            string externalResponse, long responseMessageId, int? terminalNodeId, int? merchantRefId, int? messageTypeId,
            int? messageFormatId, int batchId, string requestDateTime, long currCommunicationLogId, string serviceName)
        {
            // If enableMSMQ were not named, these 13 positional arguments would match this same
            // overload, and the method would call itself endlessly. responseMessageId becomes
            // transactionLogId, and currCommunicationLogId becomes communicationLogId.
            return LogCommunicationMessageAsync(internalRequest, internalResponse, externalRequest, externalResponse, responseMessageId,
                terminalNodeId, merchantRefId, messageTypeId, messageFormatId, batchId, requestDateTime, currCommunicationLogId, serviceName, enableMSMQ: false);
        }

        #endregion

        /// <summary>Records an exception; returns its ExceptionLog id, the ticket a caller can quote.</summary>
        public static long LogException(Exception exception, long communicationLogId = 0, string ip = null)
        {
            // The caller cannot choose the third argument; it is always passed as false.
            return Logger.LogException(exception, communicationLogId, false, ip);
        }

        public static long LogException(string error, Exception innerException, long communicationLogId = 0, string ip = null)
        {
            return Logger.LogException(error, innerException, communicationLogId, ip);
        }

        public static long LogSMS(SMSAPIType api, string toMobileNumber = null, string sms = null, string status = null, long smsLogId = 0, long? bankId = null)
        {
            return Logger.LogSMS(api, toMobileNumber, sms, status, smsLogId, bankId);
        }
    }
}
