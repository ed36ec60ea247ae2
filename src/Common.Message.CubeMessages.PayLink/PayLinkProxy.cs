using Common.Constants;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Common.Message.IntegrationMessages.ResponseCodes;
using Framework.Definitions.Cube;
using Framework.Definitions.General;
using Newtonsoft.Json;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    #region Invoice

    [DataContract]
    public class PayInvoiceRes : PayLinkResponseBase
    {
        #region [ Response Parameters ]
        [DataMember]
        public List<InvoiceDisplayData> DisplayData { get; set; }

        [DataMember]
        public decimal InvoiceAmount { get; set; }

        [DataMember]
        public decimal InvoiceFees { get; set; }

        [DataMember]
        public decimal InvoiceTotalAmount { get; set; }

        /// <summary>
        /// Always written, so 0 is sent when no error ticket was set.
        /// </summary>
        [DataMember]
        public long InvErrorTicket { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }
        #endregion
    }

    /// <summary>
    /// Paging members are always written, so an unset CurrentPage or PageSize travels as 0.
    /// </summary>
    [DataContract]
    public class InvoiceInqReq : PayLinkRequestBase
    {
        [DataMember]
        public long ServiceId { get; set; }

        [DataMember]
        public List<FieldRecBase> Fields { get; set; }

        /// <summary>
        /// the requested page number - optional : default will be 0
        /// </summary>
        [DataMember]
        public int CurrentPage { get; set; }

        /// <summary>
        /// the page size of the response - optional : default will be 500
        /// </summary>
        [DataMember]
        public int PageSize { get; set; }
    }

    [DataContract]
    public class InvoiceInqRes : PayLinkResponseBase
    {
        [DataMember]
        public List<InvoiceDataRec> Invoices { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        /// <summary>
        /// Total Paging Count for the response if any
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }

        /// <summary>
        /// will hold the Aggregator commission - if supported
        /// </summary>
        [DataMember]
        public decimal AggregatorCommission { get; set; }

        /// <summary>
        /// Global Error Ticket ID
        /// </summary>
        [DataMember]
        public long InvErrorTicket { get; set; }

        /// <summary>
        /// Account Information Dispaly - if supported
        /// </summary>
        [DataMember]
        public List<InvoiceDisplayData> AccountDisplayInfo { get; set; }
    }

    /// <summary>
    /// Has no DataContract, so every public read/write property is serialized; adding the attribute
    /// would drop each member not marked DataMember.
    /// </summary>
    public class InvoiceDataRec
    {
        #region [ Properties ]
        /// <summary>
        /// the Invoice no
        /// </summary>
        public string InvoiceNo { get; set; }
        /// <summary>
        /// the total amount
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// specific the if invoice will allow partial payment
        /// </summary>
        public bool AllowPartialPayment { get; set; }
        /// <summary>
        /// the title if any
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// if there is any validation or notes need to be shown
        /// </summary>
        public string ValidationMsg { get; set; }

        /// <summary>
        /// the due date 
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Nullable, unlike DueDate, which holds DateTime.MinValue when never set.
        /// </summary>
        public DateTime? IssueDate { get; set; }

        public decimal InvoiceAmount { get; set; }

        public decimal InvoiceFees { get; set; }

        /// <summary>
        /// each invoice can have as much information (title : information)
        /// </summary>
        public List<InvoiceDisplayData> DisplayData { get; set; }
        #endregion
    }


    /// <summary>
    /// Also has no DataContract, so all three properties are always serialized.
    /// </summary>
    public class InvoiceDisplayData
    {
        public string Title { get; set; }
        public string Information { get; set; }
        public string Icon { get; set; }
    }
    #endregion


    #region ForgotPassword

    [DataContract]
    public class ForgotPasswordReq : CubeRequestBase
    {
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        [DataMember]
        public string UserMobileNumber { get; set; }
    }

    [DataContract]
    public class ForgotPasswordRes : CubeResponseBase
    {
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public long MerchantRequestId { get; set; }   
        [DataMember]
        public bool IsSendEmail { get; set; }
        [DataMember]
        public bool IsSendSMS { get; set; }
    }
    #endregion

    [DataContract]
    public class CheckAppVersionReq : CubeRequestBase
    {
        [DataMember]
        public string AppVersion { get; set; }
    }

    [DataContract]
    public class CheckAppVersionRes : CubeResponseBase
    {
        [DataMember]
        public bool NewAppVersion { get; set; }
        [DataMember]
        public bool ForceUpdate { get; set; }
        [DataMember]
        public bool Success { get; set; }
    }
}
