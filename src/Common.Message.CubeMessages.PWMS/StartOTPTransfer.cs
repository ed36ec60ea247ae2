/*
 * Request for an OTP transfer. It carries the mobile number, order id, PIN, the amount with its
 * fees and converted amount, and store, loyalty, customer and purpose labels. Because it extends
 * PWMSRequestBase, the terminal ids, hash and local time travel with it.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class StartOTPTransferReq: PWMSRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        /// <summary>
        /// All four amounts are int, so they hold whole units only and cannot exceed 2,147,483,647.
        /// </summary>
        [DataMember]
        public int Amount { get; set; }
        [DataMember]
        public string PIN { get; set; }
        [DataMember]
        public int FeesAmount { get; set; }
        [DataMember]
        public int ExchangeFeesAmount { get; set; }
        [DataMember]
        public int ConvertedAmount { get; set; }
        [DataMember]
        public string ConsumerMobileNumber { get; set; }
        [DataMember]
        public string StoreLabel { get; set; }
        [DataMember]
        public string LoyaltyNumber { get; set; }
        [DataMember]
        public string CustomerLabel { get; set; }
        [DataMember]
        public string PurposeOfTransaction { get; set; }
    }
}
