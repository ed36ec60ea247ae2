/*
 * Result of saving a merchant: its ids and user name, the mVisa account with a bin-range flag, and
 * for each of three terminals (wallet, web and Vpos) a node id, a terminal id and a registered
 * flag.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SaveMerchantRes : TransformResponseBase
    {
        /// <summary>
        /// A long here, while the request messages carry MerchantId as a decimal.
        /// </summary>
        [DataMember]
        public long MerchantId { get; set; }
        [DataMember]
        public int WalletNodeId { get; set; }
        [DataMember]
        public decimal WalletTerminalId { get; set; }
        /// <summary>
        /// Each registered flag defaults to false, so a reader sees false for any terminal the save
        /// leaves unset.
        /// </summary>
        [DataMember]
        public bool WalletRegistered { get; set; }
        [DataMember]
        public string MerchantUserName { get; set; }
        [DataMember]
        public mVisaAccount MerchantmVisaAccount { get; set; }
        [DataMember]
        public bool IsSetmVisaBinRange { get; set; }

        [DataMember]
        public int WebTerminalNodeId { get; set; }

        [DataMember]
        public decimal WebTerminalTerminalId { get; set; }

        [DataMember]
        public bool WebTerminalRegistered { get; set; }
        [DataMember]
        public bool VposTerminalRegistered { get; set; }

        [DataMember]
        public decimal VposTerminalTerminalId { get; set; }

        [DataMember]
        public int VposTerminalNodeId { get; set; }
        [DataMember]
        public int MerchantRefId { get; set; }
    }
}
