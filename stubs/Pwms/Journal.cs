// Stands in for the PWMS wallet host: appends every request it receives as one JSON line
// {"Time":...,"Action":...,"Request":{...}} to a file, so that a test can read what reached the host.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Pwms
{
    public class Journal
    {
        private readonly object writeLock = new object();

        public Journal(string file)
        {
            File = Path.GetFullPath(file);
            var folder = Path.GetDirectoryName(File);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
        }

        public string File { get; }

        /// <summary>Appends one request: its body as JSON where it is JSON, else as the text received.</summary>
        public void Append(string action, string body)
        {
            var line = JsonConvert.SerializeObject(new
            {
                Time = DateTime.Now,
                Action = action,
                Request = ParseBody(body),
            }, Formatting.None);

            lock (writeLock)
                System.IO.File.AppendAllText(File, line + "\n", new UTF8Encoding(false));
        }

        private static JToken ParseBody(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
                return JValue.CreateNull();
            try
            {
                return JToken.Parse(body);
            }
            catch (JsonReaderException)
            {
                return new JValue(body);
            }
        }
    }
}
