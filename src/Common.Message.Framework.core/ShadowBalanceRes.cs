/*
 * Shadow balance response data contract giving a SuccessEnum outcome, an IsValid flag, the MW
 * message fields, running DR and CR totals with a CR count, and an integer transaction limit
 * status.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class ShadowBalanceRes : ResponseBase
    {
        /// <summary>
        /// The data contract serializer doesn't run constructors when it deserializes, so setup
        /// placed here would apply only to instances created with new.
        /// </summary>
        public ShadowBalanceRes()
        {
        }

        [DataMember]
        public SuccessEnum Success { get; set; }

        [DataMember]
        public string MWActionCode { get; set; }

        [DataMember]
        public string MWMessage { get; set; }

        [DataMember]
        public bool IsValid { get; set; }
        [DataMember]
        public decimal CurrentRunningDR { get; set; }
        [DataMember]
        public decimal CurrentRunningCR { get; set; }
        [DataMember]
        public long CurrentRunningCRCount { get; set; }

        [DataMember]
        public int TransactionLimitStatus { get; set; }
    }
}
