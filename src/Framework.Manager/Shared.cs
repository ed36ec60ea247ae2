/*
 * Holds types shared by the logging code: the write request passed to SaveDataInFile, the
 * operation and queue kinds sent with queued log messages, and two enums for a refund's stage and
 * outcome.
 */
using Common.DbPropertyLayer;
using Common.Message.CommnuicationLogMessages;
using SOLRANEX.DBHelper;
using System.IO;
using System.Web;

namespace Framework.Manager
{
    public static class Shared
    {
        public enum LogType
        {
            writing = 1,
            reading = 2
        }

        /// <summary>
        /// A single write request: FilePath is the current file, Path its folder for rollover
        /// files, MyFile supplies the number to increment, and Textpath the file-name suffix.
        /// </summary>
        public class SaveData
        {
            public string Data { get; set; }
            public string FilePath { get; set; }
            public int SizeOfFileToSaveLogs { get; set; }
            public FileInfo MyFile { get; set; }
            public string Textpath { get; set; }
            public string Path { get; set; }
            public bool EnableMSMQ { get; set; }
            /// <summary>
            /// True for portal logs, whose data is written exactly as given.
            /// </summary>
            public bool EnableTask { get; set; } = false;
            public MassageQueueType massageQueueType { get; set; }
        }

        public enum MassageQueueType
        {
            LogException = 1,
            LogCommunicationMessage = 2,
            LogMessage = 3
        }

        public enum MomoPayRefundStageEnum
        {
            Authorize = 0,
            GetToken = 1,
            MomoRefund = 2,
            GetRefundStatus = 3,
            ConfirmRefund = 4,
            Transfer = 5,
            CheckTransfer = 6,
            RefundCard = 7
        }

        public enum MomoPayRefundStatusEnum
        {
            Failed = 0,
            Success = 1
        }
    }

}
