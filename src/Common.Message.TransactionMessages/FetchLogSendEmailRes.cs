/*
 * Returns one boolean, IsVaild; because it is virtual, a subclass may override it.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchLogSendEmailRes : TransformResponseBase
    {
        [DataMember]
        public virtual bool IsVaild { get; set; }
    }
}
