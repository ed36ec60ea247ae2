/*
 * Reply to saving a merchant; Message is sent even when it is null.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class SaveMerchantRes : PrivoraBillResponseBase
    {
        [DataMember]
        public string Message { get; set; }
    }
}
