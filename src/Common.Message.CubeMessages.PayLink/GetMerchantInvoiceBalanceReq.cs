/*
 * Declares two request contracts: GetMerchantInvoiceBalanceReq adds no members to
 * PayLinkRequestBase, and GetLastInvoiceTransactionReq adds one IncludeAll flag.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class GetMerchantInvoiceBalanceReq : PayLinkRequestBase
    {

    }

    [DataContract]
    public class GetLastInvoiceTransactionReq : PayLinkRequestBase
    {
        [DataMember]
        public bool IncludeAll { get; set; }
    }
   
}
