/*
 * A signature upload request that identifies a transaction by batch, merchant, terminal, STAN,
 * approval code, RRN and card number, and carries the signature data and a hash string.
 * CubeTransactionData is a separate plain record with no contract attributes, holding amount,
 * status, currency and receipt values as strings.
 */
using Common.Message;
using Common.Message.CubeMessages;
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract(Name = "sigModel")]
    public class TransactionSignature : CubeRequestBase
    {
        [DataMember(Name = "BID")]
        public string BatchID { get; set; }

        [DataMember(Name = "MID")]
        public string merchantID { get; set; }

        [DataMember(Name = "TID")]
        public string terminalID { get; set; }

        /// <summary>
        /// STAN, AuthCode, RRN and CardNo have no Name, so their property names are their wire
        /// names.
        /// </summary>
        [DataMember]
        public string STAN { get; set; }

        [DataMember]
        public string AuthCode { get; set; }

        [DataMember]
        public string RRN { get; set; }

        [DataMember]
        public string CardNo { get; set; }

        [DataMember(Name = "sigData")]
        public string sigData { get; set; }

        [DataMember(Name = "SecureHash")]
        public string SecureHash { get; set; }

        /// <summary>
        /// Left out when null. It travels under its own name rather than as LTime, the wire name
        /// TransactionModel uses.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTimeLocalTrxn { get; set; }

    }

    public class CubeTransactionData
    {
        public string CardNo { get; set; }
        public string Amnt { get; set; }
        public string Status { get; set; }
        public string Currency { get; set; }
        public string TransType { get; set; }
        public string CardType { get; set; }
        public string STAN { get; set; }
        public string RRN { get; set; }
        public string ReceiptNo { get; set; }
    }
}
