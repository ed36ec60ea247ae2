// Stands in for the mail server: one SMTP conversation (HELO/EHLO, MAIL FROM, RCPT TO, DATA, RSET, NOOP, QUIT);
// each message is written as a .eml file, the raw DATA after a first line naming the envelope recipients.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Stubs.SmtpReceiver
{
    public class SmtpSession
    {
        private static readonly Encoding Ascii = Encoding.ASCII;

        private readonly TcpClient client;
        private readonly string folder;
        private Stream stream;
        private string sender;
        private readonly List<string> recipients = new List<string>();

        public SmtpSession(TcpClient client, string folder)
        {
            this.client = client;
            this.folder = folder;
        }

        public void Run()
        {
            using (client)
            using (stream = new BufferedStream(client.GetStream()))
            {
                try
                {
                    Reply("220 localhost SMTP stand-in ready");
                    byte[] line;
                    while ((line = ReadLine()) != null)
                    {
                        if (!Handle(Ascii.GetString(line)))
                            break;
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        /// <summary>Answers one command line; false once the conversation is over.</summary>
        private bool Handle(string line)
        {
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
            var argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();

            switch (verb)
            {
                case "EHLO":
                    Reset();
                    Reply("250-localhost greets " + argument);
                    Reply("250-8BITMIME");
                    // This advertises SMTPUTF8, but Handle gets each command decoded as ASCII, so
                    // any non-ASCII byte in an address arrives as '?'. A server following RFC 6531
                    // keeps the UTF-8 address.
                    Reply("250 SMTPUTF8");
                    return true;
                case "HELO":
                    Reset();
                    Reply("250 localhost greets " + argument);
                    return true;
                case "MAIL":
                    if (!TryAddress(argument, "FROM:", out var from))
                    {
                        Reply("501 Syntax: MAIL FROM:<address>");
                        return true;
                    }
                    Reset();
                    sender = from;
                    Reply("250 OK");
                    return true;
                case "RCPT":
                    if (sender == null)
                    {
                        Reply("503 MAIL FROM first");
                        return true;
                    }
                    if (!TryAddress(argument, "TO:", out var to) || to.Length == 0)
                    {
                        Reply("501 Syntax: RCPT TO:<address>");
                        return true;
                    }
                    recipients.Add(to);
                    Reply("250 OK");
                    return true;
                case "DATA":
                    if (recipients.Count == 0)
                    {
                        Reply("503 RCPT TO first");
                        return true;
                    }
                    Reply("354 End data with <CR><LF>.<CR><LF>");
                    var data = ReadData();
                    if (data == null)
                        return false;
                    var file = Save(data);
                    Reset();
                    Reply("250 OK queued as " + Path.GetFileNameWithoutExtension(file));
                    return true;
                case "RSET":
                    Reset();
                    Reply("250 OK");
                    return true;
                case "NOOP":
                    Reply("250 OK");
                    return true;
                case "QUIT":
                    Reply("221 localhost closing");
                    return false;
                default:
                    // VRFY also ends up here with 502, though RFC 5321 lists it among the commands
                    // a server must implement. Every unrecognized verb gets 502 too, where the
                    // standard reply is 500.
                    Reply("502 Command not implemented");
                    return true;
            }
        }

        private void Reset()
        {
            sender = null;
            recipients.Clear();
        }

        /// <summary>Takes the address out of "FROM:&lt;a@b&gt; SIZE=..." or "TO:&lt;a@b&gt;".</summary>
        private static bool TryAddress(string argument, string prefix, out string address)
        {
            address = null;
            if (!argument.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return false;
            var rest = argument.Substring(prefix.Length).Trim();
            if (rest.StartsWith("<"))
            {
                var close = rest.IndexOf('>');
                if (close < 0)
                    return false;
                address = rest.Substring(1, close - 1);
            }
            else
            {
                var space = rest.IndexOf(' ');
                address = space < 0 ? rest : rest.Substring(0, space);
            }
            return true;
        }

        /// <summary>Reads the message up to the line holding a single dot, undoing the dot-stuffing.</summary>
        private byte[] ReadData()
        {
            var data = new MemoryStream();
            byte[] line;
            while ((line = ReadLine()) != null)
            {
                if (line.Length == 1 && line[0] == (byte)'.')
                    return data.ToArray();
                var start = line.Length > 0 && line[0] == (byte)'.' ? 1 : 0;
                data.Write(line, start, line.Length - start);
                data.WriteByte((byte)'\r');
                data.WriteByte((byte)'\n');
            }
            return null;
        }

        private string Save(byte[] data)
        {
            var name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var file = Path.Combine(folder, name + ".eml");
            var partial = file + ".part";
            using (var output = File.Create(partial))
            {
                var header = Encoding.UTF8.GetBytes("X-Envelope-To: " + string.Join(", ", recipients) + "\r\n");
                output.Write(header, 0, header.Length);
                output.Write(data, 0, data.Length);
            }
            File.Move(partial, file);
            Console.WriteLine("Mail from {0} to {1}: {2}", sender, string.Join(", ", recipients), file);
            return file;
        }

        /// <summary>One line without its CRLF (a bare LF also ends a line); null at the end of the stream.</summary>
        private byte[] ReadLine()
        {
            var line = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                {
                    var bytes = line.ToArray();
                    var length = bytes.Length > 0 && bytes[bytes.Length - 1] == '\r' ? bytes.Length - 1 : bytes.Length;
                    if (length == bytes.Length)
                        return bytes;
                    var trimmed = new byte[length];
                    Array.Copy(bytes, trimmed, length);
                    return trimmed;
                }
                line.WriteByte((byte)b);
            }
            return null;
        }

        private void Reply(string text)
        {
            var bytes = Ascii.GetBytes(text + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
