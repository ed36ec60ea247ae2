using SOLRANEX.Security;

namespace Framework.Manager
{
    /// <summary>Encrypts what the logs keep of an answer, as the communication logs keep their messages (RC5).</summary>
    public static class SecureCosmosManager
    {
        /// <summary>
        /// Output is whatever RC5DataEncryption produces, as for the communication logs.
        /// </summary>
        public static string EncryptData(string data)
        {
            return RC5DataEncryption.EncryptData(data);
        }
    }
}
