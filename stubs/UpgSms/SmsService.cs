// Stands in for the UPG SMS web service: instead of sending an SMS, appends it as one JSON line to an outbox file.
using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stubs.UpgSms
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SmsService : ISms
    {
        private readonly string outboxFile;
        private readonly object writeLock = new object();

        public SmsService(string outboxFile)
        {
            this.outboxFile = Path.GetFullPath(outboxFile);
            var folder = Path.GetDirectoryName(this.outboxFile);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
        }

        public bool Send(SmsLanguage lanuage, string message, string subject, string mobileNumber)
        {
            var line = JsonConvert.SerializeObject(new
            {
                Time = DateTime.Now,
                MobileNumber = mobileNumber,
                Subject = subject,
                Message = message,
                Language = lanuage,
            }, Formatting.None, new StringEnumConverter());

            lock (writeLock)
                File.AppendAllText(outboxFile, line + "\n", new UTF8Encoding(false));
            Console.WriteLine("SMS to {0}: {1}", mobileNumber, subject);
            return true;
        }
    }
}
