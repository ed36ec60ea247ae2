/*
 * Defines the request to check a payment method for a PayLink payment, built on
 * PayLinkRequestBase. It adds the chosen method, sub-merchant data, the amount and fee totals.
 */
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckPaymentMethodReq : PayLinkRequestBase
    {
        /// <summary>
        /// Nullable here, while the response's PaymentMethod is not, so the sender may leave the
        /// method unset.
        /// </summary>
        [DataMember]
        public PLPaymentMethod? PaymentMethod { get; set; }

        [DataMember]
        public MomoPaySubMerchantsData MomoPaySubMerchantsData { get; set; }

        /// <summary>
        /// Amount is a string, while the commission and logistic totals below are decimals.
        /// </summary>
        [DataMember]
        public string Amount { get; set; }

        [DataMember]
        public decimal TotalCommissionAmount { get; set; }

        [DataMember]
        public decimal TotalLogisticFees { get; set; }

        [DataMember]
        public bool IsQRUniOrder { get; set; }
    }
}
