/*
 * Data-contract request to check a delivery-amount transfer's status, identifying the transaction,
 * merchant, host and master transaction.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class MomoPayCheckTransferDeliveryAmountStatusReq : TransformRequestBase
    {

        [DataMember]
        public Guid ReferenceId { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public long MerchantRefId { get; set; }

        [DataMember]
        public int HostId { get; set; }

        /// <summary>
        /// A decimal amount, while the delivery amount below is a nullable long.
        /// </summary>
        [DataMember]
        public decimal TransactionAmount { get; set; }

        [DataMember]
        public long? TransactionDeliveryAmount { get; set; }

        [DataMember]
        public long MasterTransactionId { get; set; }

    }


}
