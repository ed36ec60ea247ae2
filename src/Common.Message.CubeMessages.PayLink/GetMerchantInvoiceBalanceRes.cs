/*
 * Response contract that holds a merchant's balance figures as decimals and a DisplayInfo list of
 * InvoiceDisplayData rows.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class GetMerchantInvoiceBalanceRes : PayLinkResponseBase
    {
        [DataMember]
        public List<InvoiceDisplayData> DisplayInfo { get; set; }

        [DataMember]
        public decimal AvailableBalance { get; set; }
        /// <summary>
        /// DataMember sets no Name, so the property name, spelled AvaliableCreditLimit, is also the
        /// serialized name. Renaming the property changes the wire format.
        /// </summary>
        [DataMember]
        public decimal AvaliableCreditLimit { get; set; }
        [DataMember]
        public decimal CreditDue { get; set; }

    }
}
