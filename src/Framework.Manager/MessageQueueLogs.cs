using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using static Framework.Manager.Shared;

namespace Framework.Manager
{
    /// <summary>
    /// The log queue: a log that asks for it (EnableMSMQ) is written by a background writer instead of the caller.
    /// Messages are written in the order they were sent.
    /// </summary>
    public static class MessageQueueLogs
    {
        /// <summary>
        /// Unbounded, so Add never blocks the caller.
        /// </summary>
        private static readonly BlockingCollection<SaveData> Queue = new BlockingCollection<SaveData>();

        static MessageQueueLogs()
        {
            // A single long-running consumer writes the messages one at a time, which keeps them
            // in the order they were added.
            Task.Factory.StartNew(() =>
            {
                foreach (var message in Queue.GetConsumingEnumerable())
                {
                    try
                    {
                        // If the append fails, the message is dropped and the loop goes on with
                        // the next one.
                        File.AppendAllText(message.FilePath, message.Data);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }, TaskCreationOptions.LongRunning);
        }

        public static void SendMessage(string data, string filePath, LogType logType, MassageQueueType massageQueueType)
        {
            // Messages of any other log type are not queued and so are never written.
            if (logType == LogType.writing)
                Queue.Add(new SaveData { Data = data, FilePath = filePath, massageQueueType = massageQueueType });
        }
    }
}
