/*
 * Data-contract request for a request-to-pay status check. It carries a Guid id, the host, the
 * sub-merchant data as a string, the payer's mobile number, API credentials and optional master
 * merchant and terminal ids.
 */
using Framework.Definitions;
using System;
using System.Runtime.Serialization;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class MoMoPayCheckRequestToPayReq : RequestBase
    {

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int HostId { get; set; }

        /// <summary>
        /// The sub-merchant data travels as a string here, unlike the MomoPaySubMerchantsData
        /// object carried by AddMomoPayMasterTransactionsServiceReq.
        /// </summary>
        [DataMember]
        public string MomoPaySubMerchantsDataStr { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public string MomoPayApiUser { get; set; }

        [DataMember]
        public string MomoPayApiPassword { get; set; }

        /// <summary>
        /// This and MasterTerminalNodeId are nullable ints, so either may be null.
        /// </summary>
        [DataMember]
        public int? MasterMerchantRefId { get; set; }

        [DataMember]
        public int? MasterTerminalNodeId { get; set; }
    }


}
