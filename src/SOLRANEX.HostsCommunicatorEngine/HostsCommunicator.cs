using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.IntegrationMessages;
using Framework.Manager;
using SOLRANEX.ISOEngine;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// A host the middleware talks to (bank switch, gateway, wallet host), as the Hosts table defines it. ISO 8583
    /// hosts are reached here over TCP at ServerIP:ServerPort, each message with its length in front: two bytes for
    /// a host of message type Binary (and the other ISO types), four digits for one of message type ASCII.
    /// </summary>
    public class HostsCommunicator
    {
        /// <summary>
        /// Set by Connect and cleared by Disconnect. When IsSSLEnabled is set, stream is the TLS
        /// stream that wraps the socket's stream.
        /// </summary>
        protected TcpClient client;
        protected Stream stream;

        public HostsCommunicator()
        {
        }

        public HostsCommunicator(Host host)
        {
            Load(host);
        }

        /// <summary>Takes the host's settings from its row.</summary>
        public virtual void Load(Host host)
        {
            Host = host;
            // A null HostId or ServerPort1 becomes 0.
            HostID = host.HostId ?? 0;
            HostRefId = host.HostRefId;
            HostName = host.HostName;
            ServerIP = host.ServerIp1;
            ServerPort = host.ServerPort1 ?? 0;
            IsSSLEnabled = host.IsSslEnabled;
            // The ids are cast straight to the enums, so a null id becomes member 0 and an id with
            // no named member is kept as its bare number.
            MessageFormat = (MessageFormat)(host.CommunicationMessageFormatId ?? 0);
            MessageType = (MessageType)(host.CommuncationMessageTypeId ?? 0);
            BankId = host.BankId;
        }

        /// <summary>The host's row, with every setting of its connection.</summary>
        public Host Host { get; set; }
        public int HostID { get; set; }
        public int HostRefId { get; set; }
        public string HostName { get; set; }
        public string ServerIP { get; set; }
        public int ServerPort { get; set; }
        public bool IsSSLEnabled { get; set; }
        public MessageFormat MessageFormat { get; set; }
        public MessageType MessageType { get; set; }
        public long? BankId { get; set; }

        /// <summary>The communication log of the call the host serves.</summary>
        public long CommunicationLogId { get; set; }
        public string MerchantId { get; set; }

        /// <summary>The last answer as the host sent it, and the request and answer of a second exchange of the same call.</summary>
        public string ExternalResponse { get; set; }
        public string AdditionalExternalRequest { get; set; }
        public string AdditionalExternalResponse { get; set; }

        public virtual bool Connect()
        {
            client = new TcpClient();
            // Connect timeout comes from the row, else 30 seconds. Read and write timeouts default
            // to 60 seconds and are multiplied by 1000 to make milliseconds.
            int timeout = (Host == null ? null : Host.ConnectionTimeout) ?? 30;
            // If the connect doesn't finish in time, the client is closed and TimeoutException is
            // thrown, so no half-open socket is left.
            if (!client.ConnectAsync(ServerIP, ServerPort).Wait(TimeSpan.FromSeconds(timeout)))
            {
                client.Close();
                throw new TimeoutException("No connection to host " + HostName + " at " + ServerIP + ":" + ServerPort);
            }
            client.ReceiveTimeout = 1000 * ((Host == null ? null : Host.ReadTimeout) ?? 60);
            client.SendTimeout = 1000 * ((Host == null ? null : Host.WriteTimeout) ?? 60);
            stream = client.GetStream();
            if (IsSSLEnabled)
            {
                var ssl = new SslStream(stream, false);
                // Checks the host's certificate against ServerIP, so the certificate must name
                // that address.
                ssl.AuthenticateAsClient(ServerIP);
                stream = ssl;
            }
            return true;
        }

        public virtual bool Disconnect()
        {
            if (stream != null)
                stream.Dispose();
            if (client != null)
                client.Close();
            // Nulls both, so a second Disconnect does nothing and Connect always starts fresh.
            stream = null;
            client = null;
            return true;
        }

        /// <summary>Sends one ISO 8583 message on a connection of its own and answers the host's reply.</summary>
        public virtual ExternalResponseBase SendMessage(ExternalRequestBase message)
        {
            // A connection per message; finally disconnects even when sending or parsing throws.
            Connect();
            try
            {
                return SendMessageOnConnected(message);
            }
            finally
            {
                Disconnect();
            }
        }

        public virtual ExternalResponseBase SendMessage(ExternalRequestBase message, AdditionalConfigurations additionalConfigurations)
        {
            // The base ignores the extra settings; a communicator that needs them overrides this.
            return SendMessage(message);
        }

        public virtual ExternalUPGResponseBase SendMessage(ExternalUPGRequestBase message)
        {
            throw new NotSupportedException();
        }

        /// <summary>Sends one ISO 8583 message on the open connection and reads the reply in the host's dialect.</summary>
        public virtual ExternalResponseBase SendMessageOnConnected(ExternalRequestBase message)
        {
            // The request must be an IsoMessageReq; any other type throws InvalidCastException.
            var buffer = ((IsoMessageReq)message).MessageBuffer;
            // A buffer that already starts with its own length is sent as it is, so the header is
            // never doubled.
            var frame = Framed(buffer) ? buffer : Combine(LengthHeader(buffer.Length), buffer);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();

            int length;
            // ASCII hosts send four digits, e.g. "0123" for 123 bytes. Other hosts send two bytes
            // in big-endian order, e.g. 00 7B for 123 bytes.
            if (MessageType == MessageType.ASCII)
            {
                length = int.Parse(Encoding.ASCII.GetString(Read(4)));
            }
            else
            {
                var header = Read(2);
                length = (header[0] << 8) | header[1];
            }
            var response = MessageFactory.Instance.ParseMessage(Read(length), MessageFormat, false);
            ExternalResponse = response.ToString();
            return response;
        }

        public void LogException(Exception ex)
        {
            // Logs against CommunicationLogId, so set it before the call.
            LogManager.LogException(ex, CommunicationLogId);
        }

        /// <summary>
        /// A single Read may return fewer bytes than asked, so it loops. A result of 0 means the
        /// host closed the connection.
        /// </summary>
        protected byte[] Read(int count)
        {
            var data = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(data, read, count - read);
                if (n <= 0)
                    throw new IOException("Host " + HostName + " closed the connection");
                read += n;
            }
            return data;
        }

        protected byte[] LengthHeader(int length)
        {
            // The header holds four digits for ASCII and two bytes otherwise, so a message must
            // stay within 9999 or 65535 bytes.
            return MessageType == MessageType.ASCII
                ? Encoding.ASCII.GetBytes(length.ToString("D4"))
                : new[] { (byte)(length >> 8), (byte)length };
        }

        /// <summary>Whether the message already starts with its length (adapters that put it in the ISO header).</summary>
        protected bool Framed(byte[] buffer)
        {
            // Example: the ASCII buffer "0005HELLO" starts with 5, which equals 9 - 4, so it
            // counts as framed. A binary buffer 00 03 followed by 3 bytes counts the same way.
            if (MessageType == MessageType.ASCII)
            {
                int length;
                return buffer.Length >= 4 && int.TryParse(Encoding.ASCII.GetString(buffer, 0, 4), out length) && length == buffer.Length - 4;
            }
            return buffer.Length >= 2 && ((buffer[0] << 8) | buffer[1]) == buffer.Length - 2;
        }

        private static byte[] Combine(byte[] first, byte[] second)
        {
            var all = new byte[first.Length + second.Length];
            first.CopyTo(all, 0);
            second.CopyTo(all, first.Length);
            return all;
        }
    }
}
