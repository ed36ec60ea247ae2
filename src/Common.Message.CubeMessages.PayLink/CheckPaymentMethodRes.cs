/*
 * Defines the result of a payment method check: merchant display data, the resolved payment
 * method, keys, and a set of independent bool flags for the available wallets, card options and
 * merchant state. Each flag is its own member; the type does not enforce any combination among
 * them.
 */
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckPaymentMethodRes : PayLinkResponseBase
    {
        [DataMember]
        public string MerchantBankLogo { get; set; }

        [DataMember]
        public string MerchantBankLightBoxLogo { get; set; }

        [DataMember]
        public string MerchantName { get; set; }

        /// <summary>
        /// Not nullable, so an unset method still holds the enum's zero value and is written out as
        /// that value.
        /// </summary>
        [DataMember]
        public PLPaymentMethod PaymentMethod { get; set; }

        [DataMember]
        public string TerminalPublicKey { get; set; }

        [DataMember]
        public bool IsmVisa { get; set; }

        [DataMember]
        public bool IsTahweel { get; set; }

        [DataMember]
        public bool IsMoMoPay { get; set; }

        [DataMember]
        public bool Is3DS { get; set; }

        [DataMember]
        public bool IsBenefit { get; set; }

        [DataMember]
        public bool IsValidPayByCardFromWeb { get; set; }

        [DataMember]
        public string MerchantCurrency { get; set; }

        [DataMember]
        public bool IsPayOnDelivery { get; set; }

        [DataMember]
        public string Domain { get; set; }

        /// <summary>
        /// A bool, so a sender that never sets it reports false.
        /// </summary>
        [DataMember]
        public bool IsMerchantOrTerminalInactive { get; set; }

        /// <summary>
        /// This flag and the VersionTwo flag below are separate bools; both can be true or both
        /// false at the same time.
        /// </summary>
        [DataMember]
        public bool IsAnonymousSecureHash { get; set; }

        [DataMember]
        public bool IsAnonymousSecureHashVersionTwo { get; set; }

        [DataMember]
        public string MerchantSecureKey { get; set; }

        [DataMember]
        public bool IsMomoPaySubMerchantsActive { get; set; }

        [DataMember]
        public bool IsTokenized { get; set; }

        [DataMember]
        public bool IsCheckoutInstallment { get; set; }

        /// <summary>
        /// Written like every other flag, so false is sent explicitly rather than omitted.
        /// </summary>
        [DataMember]
        public bool InvalidPtsAmount { get; set; }

        [DataMember]
        public string BankUSSD { get; set; }

        [DataMember]
        public string MomoAccountNumber { get; set; }
    }
}
