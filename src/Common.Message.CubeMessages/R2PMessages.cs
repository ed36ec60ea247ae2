/*
 * Request and response data contracts for an R2P exchange, built on the transform base types.
 * R2PReq carries merchant, terminal, amount, fee and customer details plus a group of MoMo Pay
 * fields. R2PRes returns the transaction id, receiver details, references and the external request
 * and response text. Every member uses a bare DataMember, so wire names equal property names and
 * null or default values are still written. Neither type checks or converts its values.
 */
using Common.Constants;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Message.CubeMessages
{
    /// <summary>
    /// No Name or Order is given, so the serializer writes base class members first and then these
    /// members in alphabetical order. Renaming a property renames its element.
    /// </summary>
    [DataContract]
    public class R2PReq : TransformRequestBase
    {
        [DataMember]
        public string MerchantId
        {
            get;
            set;
        }

        [DataMember]
        public string TerminalId
        {
            get;
            set;
        }

        [DataMember]
        public string MobileNumber
        {
            get;
            set;
        }

        [DataMember]
        public string ISOQR
        {
            get;
            set;
        }

        [DataMember]
        public long TxnId
        {
            get;
            set;
        }

        [DataMember]
        public string Validity
        {
            get;
            set;
        }

        [DataMember]
        public string MerchantReference
        {
            get;
            set;
        }

        /// <summary>
        /// Amount is a decimal while AmountTrxn is an int. The type does not link or convert the
        /// two, so callers set each one.
        /// </summary>
        [DataMember]
        public decimal Amount
        {
            get;
            set;
        }

        [DataMember]
        public int AmountTrxn
        {
            get;
            set;
        }

        /// <summary>
        /// SystemReference is an int here but a long in R2PRes, so copying a response value back
        /// into a request needs an explicit cast that can narrow.
        /// </summary>
        [DataMember]
        public int SystemReference
        {
            get;
            set;
        }

        [DataMember]
        public int Currency
        {
            get;
            set;
        }

        [DataMember]
        public string LoyaltyNumber
        {
            get;
            set;
        }

        [DataMember]
        public string CustomerLabel
        {
            get;
            set;
        }

        [DataMember]
        public string PurposeOfTransaction
        {
            get;
            set;
        }

        [DataMember]
        public string BillNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Tip is a plain bool, so an unset value serializes as false and is not omitted.
        /// </summary>
        [DataMember]
        public bool Tip
        {
            get;
            set;
        }

        [DataMember]
        public decimal ConvenienceFeeFixed
        {
            get;
            set;
        }

        [DataMember]
        public decimal ConvenienceFeePercentage
        {
            get;
            set;
        }

        [DataMember]
        public string ConsumerMobileNumber
        {
            get;
            set;
        }

        [DataMember]
        public CUBELang RequestLanguage
        {
            get;
            set;
        }

        [DataMember]
        public string TransactionReference
        {
            get;
            set;
        }

        /// <summary>
        /// This member is nullable, so an unset ReceiverType is written as a nil element rather
        /// than 0.
        /// </summary>
        [DataMember]
        public int? ReceiverType
        {
            get;
            set;
        }

        #region Momo Pay R2P attributes

        /// <summary>
        /// The fields in this region are plain data. The class does not tie them to IsMoMoPay or
        /// require them when it is true.
        /// </summary>
        [DataMember]
        public string PayerMessage
        {
            get;
            set;
        }

        [DataMember]
        public bool IsMoMoPay
        {
            get;
            set;
        }

        [DataMember]
        public int MerchantRefId
        {
            get;
            set;
        }

        [DataMember]
        public int TerminalNodeId
        {
            get;
            set;
        }

        [DataMember]
        public string PayeeNote
        {
            get;
            set;
        }

        [DataMember]
        public string MomoPaySubMerchantsDataStr
        {
            get;
            set;
        }

        /// <summary>
        /// Like ReceiverType, this member is nullable, so a missing account id stays distinct from
        /// 0.
        /// </summary>
        [DataMember]
        public long? MomoPayAccountId
        {
            get;
            set;
        }

        #endregion

    }

    /// <summary>
    /// TxnId, ISOQR, MerchantReference and Validity have the same name and type as the request
    /// members, so they copy across directly.
    /// </summary>
    [DataContract]
    public class R2PRes : TransformResponseBase
    {
        [DataMember]
        public long TxnId
        {
            get;
            set;
        }

        [DataMember]
        public string ReceiverAccountNumber
        {
            get;
            set;
        }

        [DataMember]
        public string ReceiverName
        {
            get;
            set;
        }

        [DataMember]
        public string ReceiverScheme
        {
            get;
            set;
        }

        [DataMember]
        public long SystemReference
        {
            get;
            set;
        }
        /// <summary>
        /// TxnDate is a string, so its format is whatever the producer writes. Nothing here parses
        /// it.
        /// </summary>
        [DataMember]
        public string TxnDate
        {
            get;
            set;
        }

        [DataMember]
        public string ISOQR
        {
            get;
            set;
        }

        [DataMember]
        public string MName
        {
            get;
            set;
        }

        [DataMember]
        public string MerchantReference
        {
            get;
            set;
        }

        [DataMember]
        public string Validity
        {
            get;
            set;
        }
        /// <summary>
        /// ExternalRequest and ExternalResponse are free strings. Any payload put in them is
        /// serialized unchanged with the rest of the response.
        /// </summary>
        [DataMember]
        public string ExternalRequest
        {
            get;
            set;
        }
        [DataMember]
        public string ExternalResponse
        {
            get;
            set;
        }
        [DataMember]
        public string Message
        {
            get;
            set;
        }

        [DataMember]
        public string MoMoPayR2PRef
        {
            get;
            set;
        }
    }
}
