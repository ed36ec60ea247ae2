/*
 * Response contract that returns the generated QuickCode as a plain string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class GenerateQuickCodeRes : PayLinkResponseBase
    {
        [DataMember]
        public string QuickCode { get; set; }
    }
}
