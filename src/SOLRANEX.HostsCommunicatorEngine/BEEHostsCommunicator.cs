using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Common.Constants;
using Common.Message.BEEMessages;
using Framework.Manager;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// The BEE biller host, over TCP (TLS where IsSSLEnabled) at ServerIP:ServerPort: each message an XML document
    /// with its length in four bytes (big-endian) in front. Keeps the list of its services as last loaded.
    /// </summary>
    public class BEEHostsCommunicator : HostsCommunicatorWithVariables
    {
        public static BEEHostsCommunicator Instance { get; } = new BEEHostsCommunicator();

        /// <summary>
        /// Static, so every instance shares the last list loaded. An answer with a non-zero status
        /// or no input parameters leaves it unchanged.
        /// </summary>
        public static BEEServicesListRes.Data ServiceList { get; set; }

        /// <summary>
        /// Asks the host for its service list, newer than the version the terminal has, with the middleware's BEE
        /// login (configuration parameters BEEUserName and BEEPassword); a list that comes becomes ServiceList.
        /// </summary>
        public BEEServicesListRes BeeUpdateServiceslist(BEEServicesListReq request)
        {
            // Built afresh: only the terminal id, locale and data come from the caller. Version,
            // action and login are set here, and a blank locale becomes BEEEN.
            var message = new BEEServicesListReq
            {
                Version = BEEConstants.BEE_Version3,
                Action = BEEConstants.ServicesList,
                login = SysConfigurationManager.GetConfParameterValue(BEEConstants.BEEUserName, null),
                password = SysConfigurationManager.GetConfParameterValue(BEEConstants.BEEPassword, null),
                terminal_id = request.CardAcceptorTerminalID,
                locale = string.IsNullOrWhiteSpace(request.locale) ? BEEConstants.BEEEN : request.locale,
                data = request.data ?? new BEEServicesListReq.Data()
            };

            string answer;
            // One connection per request; finally closes it even when the write or the read
            // throws.
            Connect();
            try
            {
                Write(Serialize(message));
                answer = Read();
            }
            finally
            {
                Disconnect();
            }
            // Set before parsing, so ExternalResponse keeps the raw XML even when deserializing
            // throws.
            ExternalResponse = answer;
            var response = (BEEServicesListRes)new XmlSerializer(typeof(BEEServicesListRes)).Deserialize(new StringReader(answer));
            if (response.status == "0" && response.data != null && response.data.serviceInputParameterList != null)
                ServiceList = response.data;
            return response;
        }

        private static string Serialize(BEEServicesListReq message)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(BEEServicesListReq)).Serialize(writer, message);
                return writer.ToString();
            }
        }

        private void Write(string xml)
        {
            byte[] body = Encoding.UTF8.GetBytes(xml);
            // Length in big-endian order, e.g. a body of 300 bytes gets the header 00 00 01 2C.
            byte[] length = { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length };
            stream.Write(length, 0, length.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private string Read()
        {
            byte[] header = ReadExactly(4);
            int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
            return Encoding.UTF8.GetString(ReadExactly(length));
        }

        private byte[] ReadExactly(int count)
        {
            var data = new byte[count];
            // A single Read may return fewer bytes than asked, so it loops until count bytes
            // arrive. A result of 0 means the host closed the connection.
            for (int read = 0; read < count;)
            {
                int n = stream.Read(data, read, count - read);
                if (n <= 0)
                    throw new IOException("The BEE host closed the connection");
                read += n;
            }
            return data;
        }
    }
}
