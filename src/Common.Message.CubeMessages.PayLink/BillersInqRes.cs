/*
 * Response contract for a biller inquiry, carrying the biller category list, payment method data,
 * global countries with a default country, and flags for multi-service and cash-out results. Only
 * the DataMember properties form the serialized contract.
 */
using Common.Constants;
using Common.DbPropertyLayer.Invoice;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Common.Message.InvoiceCloudMessages;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class BillersInqRes : PayLinkResponseBase
    {
        public BillersInqRes()
        {
            // A new response starts with an empty category list, while Payments and
            // GlobalCountries start null. Serializers that skip constructors leave Categories null
            // as well.
            Categories = new List<BillerCategoryRec>();
        }
        [DataMember]
        public int Version { get; set; }
        [DataMember]
        public bool AllowMultiService { get; set; }
        [DataMember]
        public List<BillerCategoryRec> Categories { get; set; }
        [DataMember]
        public List<PayemntMethodData> Payments { get; set; }
        [DataMember]
        public bool IsCashOutServices { get; set; }
        [DataMember]
        public List<CountryBillerCategory> GlobalCountries { get; set; }
        [DataMember]
        public CountryViewModel DefaultCountry { get; set; }
        [DataMember]
        public long InvErrorTicket { get; set; }
    }
}
