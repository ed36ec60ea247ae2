/*
 * Defines the QR generation request on top of PayLinkRequestBase: amounts, optional consumer and
 * store labels, matching prompt flags, wallet-type flags, and extra fields grouped for universal
 * QR codes. Every member uses the default DataMember settings, so all are written, with null
 * strings as nil.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GenerateQRReq : PayLinkRequestBase
    {
        /// <summary>
        /// Amount and AmountTrxn are both decimals; nothing in this type ties one to the other.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal AmountTrxn { get; set; }

        [DataMember]
        public string BillNumber { get; set; }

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

        [DataMember]
        public bool Tip { get; set; }

        #region Additional Properties
        /// <summary>
        /// Each Prompt flag shares its name with a value field above, but the type does not link or
        /// check them, so a field can be both filled and prompted.
        /// </summary>
        [DataMember]
        public bool PromptConsumerMobileNumber { get; set; }

        [DataMember]
        public bool PromptStoreLabel { get; set; }

        [DataMember]
        public bool PromptLoyaltyNumber { get; set; }

        [DataMember]
        public bool PromptCustomerLabel { get; set; }

        [DataMember]
        public bool PromptPurposeOfTransaction { get; set; }

        [DataMember]
        public bool PromptBillNumber { get; set; }

        /// <summary>
        /// TahweelQR and mVisaQR are separate bools, so both may be true or both false.
        /// </summary>
        [DataMember]
        public bool TahweelQR { get; set; }

        [DataMember]
        public bool mVisaQR { get; set; }
        #endregion

        #region Additional Fields ==> For QR Universal
        /// <summary>
        /// Currency and Validity are strings here, while OrderDetailsInqRes carries Currency as an
        /// int.
        /// </summary>
        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string Validity { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }

        /// <summary>
        /// The fixed and percentage fees are both decimals and are only carried here; no fee is
        /// computed by this type.
        /// </summary>
        [DataMember]
        public decimal ConvenienceFeeFixed { get; set; }

        [DataMember]
        public decimal ConvenienceFeePercentage { get; set; }

        [DataMember]
        public string OrderId { get; set; }

        [DataMember]
        public string TransactionReference { get; set; }
        #endregion

        /// <summary>
        /// Nullable, so "no limit given" is written as nil instead of 0.
        /// </summary>
        [DataMember]
        public int? MaxNumberOfPayment { get; set; }
        /// <summary>
        /// IsFromQRLink and IsFromLightBox are independent flags; both default to false.
        /// </summary>
        [DataMember]
        public bool IsFromQRLink { get; set; }

        [DataMember]
        public bool IsFromLightBox { get; set; }
    }
}
