/*
 * Response contract for a new-merchant inquiry, returning a success flag and a message on the Cube
 * response base.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class NewMerchantInquiryRes: CubeResponseBase
    {
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
