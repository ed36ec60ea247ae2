/*
 * Reply carrying wallet settlement content as three strings, RegisterationLogs, TransactionLogs
 * and Scheme, each null unless set.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchWalletSettlementRes : TransformResponseBase
    {
        [DataMember]
        public string RegisterationLogs { get; set; }

        [DataMember]
        public string TransactionLogs { get; set; }

        [DataMember]
        public string Scheme { get; set; }
    }
}
