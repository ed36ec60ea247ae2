/*
 * Signs a user out, naming them by both an int id and a user name.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class SignOutReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameter
        /// </summary>
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
