/*
 * Defines the data contracts for the payment-link service. Requests derive from PayLinkRequestBase
 * and responses from PayLinkResponseBase, covering pay on delivery, email and SMS notifications,
 * 3DS processing, order status, card payment and transaction filtering. The classes hold data only
 * and have no behaviour, so any ordering between calls lives in the code that fills and reads
 * them. Several classes share member names and types, so a value can be copied straight across:
 * Process3DSTransactionRes and PayByCardReq both have VerType, VerToken, ThreeDSXID, ThreeDSECI,
 * ThreeDSenrolled and ThreeDSstatus. PayByCardReq and PayByCardRes both carry ThreeDSTxnId,
 * ReturnURL and ResponseURL.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.ResponseCodes;
using Framework.Definitions.Cube;
using Common.Message.IntegrationMessages.Invoice;
using SOLRANEX.Utilities;
using Framework.Definitions.General;
using System.Runtime.CompilerServices;
using Framework.Definitions;
using Newtonsoft.Json;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    /// <summary>
    /// Because the class is a DataContract, only members marked DataMember are serialized. Any new
    /// property needs the attribute or it is silently dropped from the wire.
    /// </summary>
    [DataContract]
    public class PayOnDeliveryRequest : PayLinkRequestBase
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string NotificationValue { get; set; }
        /// <summary>
        /// The date is a plain string and is not parsed or checked here, so its format is whatever
        /// the sender uses.
        /// </summary>
        [DataMember]
        public string PreferredDate { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        [DataMember]
        public string PayerAddress { get; set; }
    }

    /// <summary>
    /// Unlike the request above it, this class has no DataContract or DataMember attributes.
    /// Nothing on it marks which members the serializer includes.
    /// </summary>
    public class PayOnDeliveryResponse : PayLinkResponseBase
    {
        /// <summary>
        /// A long that defaults to 0, so a response that was never given an Id reads as 0 rather
        /// than as absent.
        /// </summary>
        public long Id { get; set; }

        public string PayerName { get; set; }
        public string PayerAddress { get; set; }
    }


    #region SendMessage 

    /// <summary>
    /// The email payload travels as plain strings. NotificationData and BraroNiaRefNo are optional
    /// extra context that sit beside the address, subject and body.
    /// </summary>
    [DataContract]
    public class SendEmailReq : PayLinkRequestBase
    {
        [DataMember]
        public String EmailAddress { get; set; }
        [DataMember]
        public String EmailSubject { get; set; }
        [DataMember]
        public String EmailBody { get; set; }
        /// <summary>
        /// The attachment content is held as a string. Its media type and file name are in the next
        /// two members, so the three must be set together to describe one attachment.
        /// </summary>
        [DataMember]
        public String EmailAttachment { get; set; }
        [DataMember]
        public string EmailAttachmentMediaType { get; set; }
        [DataMember]
        public string EmailAttachmentName { get; set; }

        [DataMember]
        public AttachmentType AttachmentType { get; set; }

        [DataMember]
        public NotificationObject NotificationData { get; set; }

        /// <summary>
        /// Nullable so that "no reference" (null) is distinct from a reference of 0. Without
        /// EmitDefaultValue = false, a null is still written as a nil element instead of being left
        /// out.
        /// </summary>
        [DataMember]
        public Nullable<Int64> BraroNiaRefNo { get; set; }
    }

    [DataContract]
    public class SendEmailRes : PayLinkResponseBase
    {
    }

    /// <summary>
    /// This has the same shape as the email request but addresses a single mobile number.
    /// TransactionId and ExternalReceiptNo are strings, so there is no numeric range check on them.
    /// </summary>
    [DataContract]
    public class SendSmsReq : PayLinkRequestBase
    {
        [DataMember]
        public String MobileNumber { get; set; }
        [DataMember]
        public String SmsMessage { get; set; }
        [DataMember]
        public NotificationObject NotificationData { get; set; }
        [DataMember]
        public String TransactionId { get; set; }
        [DataMember]
        public String ExternalReceiptNo { get; set; }
    }

    [DataContract]
    public class SendSmsRes : PayLinkResponseBase
    {
    }
    #endregion


    #region Pay By 3DS2 
    /// <summary>
    /// Identifies a 3DS session by ThreeDSId and passes the raw gateway response text with it.
    /// GatewayType selects which ThreeDSGatewayType value the data belongs to.
    /// </summary>
    [DataContract]
    public class Process3DSTransactionReq : PayLinkRequestBase
    {
        [DataMember]
        public string ThreeDSId { get; set; }

        [DataMember]
        public string ThreeDSResponseData { get; set; }

        [DataMember]
        public ThreeDSGatewayType GatewayType { get; set; }
    }

    /// <summary>
    /// These six strings have the same names and types as members of PayByCardReq, so a result can
    /// be copied field for field into a card-payment request.
    /// </summary>
    [DataContract]
    public class Process3DSTransactionRes : PayLinkResponseBase
    {
        [DataMember]
        public string VerType { get; set; }

        [DataMember]
        public string VerToken { get; set; }

        [DataMember]
        public string ThreeDSXID { get; set; }

        [DataMember]
        public string ThreeDSECI { get; set; }

        [DataMember]
        public string ThreeDSenrolled { get; set; }

        [DataMember]
        public string ThreeDSstatus { get; set; }
    }

    [DataContract]
    public class GetOrderStatusReq : PayLinkRequestBase
    {
        /// <summary>
        /// EmitDefaultValue = false leaves OrderId out when null. IsRequired = false lets a message
        /// without it still deserialize, and OrderId then stays null.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OrderId { get; set; }
    }

    [DataContract]
    public class GetOrderStatusRes : PayLinkResponseBase
    {
        /// <summary>
        /// The status and its code are both strings, so no enum limits the values that can arrive.
        /// </summary>
        [DataMember]
        public string OrderStatus { get; set; }

        [DataMember]
        public string OrderStatusCode { get; set; }
        [DataMember]
        public string TransactionRefNo { get; set; }

        [DataMember]
        public string BraroNiaTxnSource { get; set; }

        [DataMember]
        public string NetworkReference { get; set; }

        [DataMember]
        public string PaidThrough { get; set; }
    }

    /// <summary>
    /// This is a large request mixing card data, amounts, 3DS fields, loyalty points, wallets,
    /// saved-card tokens and sub-merchant data. Members marked EmitDefaultValue = false are left
    /// out of the message when they hold null, 0 or false. The others are always written.
    /// </summary>
    [DataContract]
    public class PayByCardReq : PayLinkRequestBase
    {
        /// <summary>
        /// The card number, expiry and cvv2 are ordinary DataMember strings. They are written
        /// whenever the request is serialized, and as nil when null.
        /// </summary>
        [DataMember]
        public string PAN { get; set; }

        [DataMember]
        public string DateExpiration { get; set; }

        [DataMember]
        public string cvv2 { get; set; }

        /// <summary>
        /// Amounts here are long whole numbers, while PayByCardRes reports AmountByPoint and
        /// AmountWithoutPoint as decimal. Going from decimal back to long needs an explicit cast.
        /// </summary>
        [DataMember]
        public long AmountTrxn { get; set; }

        [DataMember]
        public long TipAmount { get; set; }

        [DataMember]
        public long FeeAmount { get; set; }

        [DataMember]
        public bool IsWebRequest { get; set; }

        [DataMember]
        public string CardHolderName { get; set; }

        [DataMember]
        public string CurrencyCodeTrxn { get; set; }

        [DataMember]
        public string email { get; set; }

        [DataMember]
        public string OrderId { get; set; }

        /// <summary>
        /// To Sync with Old BraroNia Payment Link 
        /// </summary>
        [DataMember]
        public long? PushOrderId { get; set; }

        /// <summary>
        /// A plain bool without EmitDefaultValue = false, so false is still written. Compare
        /// IsICNotify below, which is left out when false.
        /// </summary>
        [DataMember]
        public bool NotifyOrderPayment { get; set; }


        [DataMember]
        public string MerchantReference { get; set; }

        [DataMember]
        public bool IsNotify { get; set; }

        [DataMember]
        public string MobileNo { get; set; }

        /// <summary>
        /// ECOM or MOTO
        /// </summary>
        [DataMember]
        public string MotoFlag { get; set; }

        [DataMember]
        public string EComIp { get; set; }

        /// <summary>
        /// additional filed for Benefit Payment Gateway
        /// </summary>
        [DataMember]
        public int BenefitHostId { get; set; }

        /// <summary>
        /// additional filed for Benefit Payment Gateway
        /// </summary>
        [DataMember]
        public string ExtraInfo { get; set; }

        /// <summary>
        /// additional filed for Benefit Payment Gateway
        /// </summary>
        [DataMember]
        public string BenefitPaymentId { get; set; }

        /// <summary>
        /// additional filed for Benefit Payment Gateway
        /// </summary>
        [DataMember]
        public string BenefitResponseCode { get; set; }

        /// <summary>
        /// additional filed for Threeds Payment Gateway
        /// </summary>
        [DataMember]
        public string ReturnURL { get; set; }

        /// <summary>
        /// additional filed for Threeds2 Payment Gateway
        /// </summary>
        [DataMember]
        public string ThreeDSTxnId { get; set; }

        /// <summary>
        /// additional filed for Threeds2 Payment Gateway
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool Disable3DS { get; set; }

        /// <summary>
        /// additional filed for Threeds2 Payment Gateway
        /// </summary>
        [DataMember]
        public string ThreeDSResponseData { get; set; }

        /// <summary>
        /// Left out when null, so a receiver cannot tell an unset STAN from one that was never
        /// sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string STAN { get; set; }

        /// <summary>
        /// With EmitDefaultValue = false, false is never written. A reader that finds the member
        /// missing keeps the default false, so both sides still agree.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsICNotify { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string InvoiceNo { get; set; }


        /// <summary>
        /// A BillerId of 0 is omitted, which makes 0 and "not sent" indistinguishable to the
        /// receiver.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long BillerId { get; set; }


        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsLocalInvoice { get; set; }


        /// <summary>
        /// A null list is omitted, but an empty list is not a default value, so it is written as an
        /// empty element.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<ServiceData> Services { get; set; }



        /// <summary>
        /// add the data to start the 3DS2 flow 
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string VerType { get; set; }

        /// <summary>
        /// These values, together with VerType above and the members down to ThreeDSstatus, are the
        /// ones Process3DSTransactionRes returns under the same names.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string VerToken { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ThreeDSXID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ThreeDSECI { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ThreeDSenrolled { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ThreeDSstatus { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Setup3DSToken { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ucafAuthenticationData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string cavv { get; set; }

        /// <summary>
        /// An int host id of 0 is left out of the message. A leading underscore is needed because
        /// C# names cannot start with a digit.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int _3dHostId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string _3dHostCardinalJSUrl { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CyberSourceFingerPrintReference { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string indicator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string specificationVersion { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string cavvAlgorithm { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ucafCollectionIndicator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string paresStatus { get; set; }
        
        /// <summary>
        /// A nested contract that is omitted when null. Its own members are also omitted when null,
        /// so a partly filled object only writes the members that were set.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PayByCardAdditionalCustomerData AdditionalCustomerData { get; set; }

        /// <summary>
        /// for fraud use device fingerprint
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DeviceFingerPrint { get; set; }

        /// <summary>
        /// the repsonse url for web payment - with 3d secure flag 
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ResponseURL { get; set; }

        /// <summary>
        /// Marks a points payment. Because of EmitDefaultValue = false, false is not written, and
        /// the points fields below are read only alongside it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsPayByPoint { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string OtpPointReferenceNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string OtpPoint { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string OTPRequestId { get; set; }


        [DataMember(EmitDefaultValue = false)]
        public int? HostPointId { get; set; }


        /// <summary>
        /// The point totals are nullable longs, and their default is null rather than 0. A
        /// TotalAmountForPoint of 0 is therefore written, while null is left out.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public long? TotalAmountWithoutPoint { get; set; }


        [DataMember(EmitDefaultValue = false)]
        public long? TotalAmountForPoint { get; set; }


        [DataMember(EmitDefaultValue = false)]
        public long? TotalTipsForPoint { get; set; }


        [DataMember(EmitDefaultValue = false)]
        public long? TotalTipsWithoutPoint { get; set; }


        /// <summary>
        /// for digital wallet
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int? WalletHostId { get; set; }

        /// <summary>
        /// Nullable, so an unset method (null, not written) is distinct from an id of 0, which is
        /// written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int? PaymentMethodId { get; set; }


        [DataMember(EmitDefaultValue = false)]
        public string ApplePayPaymentToken { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsAllowEnforce3DSAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string RequestSource { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsSaveCard { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string TokenCustomerId { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string TokenCustomerSession { get; set; }
        
        /// <summary>
        /// A non-nullable long, so a card id of 0 is treated as a default and dropped from the
        /// message.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public long TokenCardId { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string TokenCardAliasName { get; set; }
        
        /// <summary>
        /// A nested object left out when null. Its contents are defined by MomoPaySubMerchantsData.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MomoPaySubMerchantsData MomoPaySubMerchantsData { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string TxnSource { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SKU { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ProductType { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string ProductName { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string CustomRegister { get; set; }
        /// <summary>
        /// This amount is a string, unlike the long amounts near the top of this request, so it
        /// carries no numeric type checking.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string MomoPayCommissionAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string AggregatorId { get; set; }
    }

    /// <summary>
    /// Extra customer details sent inside PayByCardReq. Every member is left out when null.
    /// </summary>
    [DataContract]
    public class PayByCardAdditionalCustomerData
    {
        [DataMember(EmitDefaultValue = false)]
        public string CustomerMobile { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string MessageCustomer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string MerchantCustomerId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CurrencyTwo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CurrencyTwoValue { get; set; }

        /// <summary>
        /// Nullable decimal, so "no additional fees" (null, not written) differs from a fee of 0,
        /// which is written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public decimal? AdditionalFees { get; set; }

    }

    /// <summary>
    /// Most response members have no EmitDefaultValue = false, so they are written even when null,
    /// false or 0. The exceptions are TokenCustomerId and TokenCard.
    /// </summary>
    [DataContract]
    public class PayByCardRes : PayLinkResponseBase
    {
        #region [ Response Parameters ]
        [DataMember]
        public string ActionCode { get; set; }

        [DataMember]
        public string AuthCode { get; set; }

        [DataMember]
        public string RefNumber { get; set; }

        [DataMember]
        public string ReceiptNumber { get; set; }

        [DataMember]
        public string MWMessage { get; set; }

        [DataMember]
        public string MWActionCode { get; set; }

        [DataMember]
        public string TransactionNo { get; set; }

        /// <summary>
        /// This is the only reference held as a long, and it reads as 0 when unset. RefNumber,
        /// ReceiptNumber and NetworkReference are strings.
        /// </summary>
        [DataMember]
        public long SystemReference { get; set; }

        [DataMember]
        public string NetworkReference { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }

        /// <summary>
        /// A bool that is always written. The URL and reference strings that follow stay null
        /// unless set, and are still written as nil.
        /// </summary>
        [DataMember]
        public bool ChallengeRequired { get; set; }

        [DataMember]
        public string ThreeDSUrl { get; set; }

        [DataMember]
        public string GatewayType { get; set; }

        [DataMember]
        public string ReturnURL { get; set; }

        /// <summary>
        /// required by 3DS 2.0 by CyberSource v1
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string ThreeDSTxnId { get; set; }

        [DataMember]
        public string CyberSourceMerchantId { get; set; }

        [DataMember]
        public string CyberSourceOrgUnitId { get; set; }

        [DataMember]
        public string CyberSourceFingerPrintOrgId { get; set; }

        [DataMember]
        public string AcsUrl { get; set; }


        [DataMember]
        public string directoryServerTransactionId { get; set; }

        [DataMember]
        public string PaReq { get; set; }

        /// <summary>
        /// required by 3DS 2.0 by CyberSource v2
        /// </summary>
        [DataMember]
        public string authenticationTransactionId { get; set; }

        [DataMember]
        public string CyberSourceFingerPrintReference { get; set; }


        [DataMember]
        public string FingerPrintServerUrl { get; set; }

        [DataMember]
        public string ResponseURL { get; set; }

        /// <summary>
        /// to be used for CCYS3DS2 - add to provide fingerprint support
        /// </summary>
        [DataMember]
        public string _3dHostCardinalJSUrl { get; set; }


        /// <summary>
        /// Each entry is an InvoiceDisplayData with Title, Information and Icon strings.
        /// </summary>
        [DataMember]
        public List<InvoiceDisplayData> DisplayData { get; set; }


        [DataMember]
        public string PointMessage { get; set; }

        [DataMember]
        public bool PointSuccess { get; set; }

        /// <summary>
        /// The points split is returned as decimals, while the request sends its point totals as
        /// longs.
        /// </summary>
        [DataMember]
        public decimal AmountByPoint { get; set; }

        [DataMember]
        public decimal AmountWithoutPoint { get; set; }

        [DataMember]
        public bool IsSamsungPay { get; set; }

        [DataMember]
        public bool IsApplePay { get; set; }

        /// <summary>
        /// Unlike the surrounding members, this one and TokenCard are omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TokenCustomerId { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string TokenCard { get; set; }

        [DataMember]
        public bool Is3ds2 { get; set; }

        #endregion
    }
    #endregion


    #region [  FilterTransactionRes  ]
    /// <summary>
    /// Holds overall totals plus a list of transactions grouped per date in
    /// CommonTransactionDataList. TotalAmountTipsTransaction is nullable, so it can be null and is
    /// then written as nil. TotalAmountAllTransaction is a plain decimal that reads as 0 when
    /// unset.
    /// </summary>
    [DataContract]
    public class FilterTransactionRes : PayLinkResponseBase
    {
        #region [ Properties ]
        /// <summary> 
        ///  The Total Transactions 
        /// </summary> 
        [DataMember]
        public int TotalCountAllTransaction { get; set; }


        /// <summary>
        /// The Total Amount Of Transaction
        /// </summary>
        [DataMember]
        public Nullable<Decimal> TotalAmountTipsTransaction { get; set; }

        /// <summary>
        /// The Total Amount Of Transaction
        /// </summary>
        [DataMember]
        public decimal TotalAmountAllTransaction { get; set; }

        /// <summary>
        /// The Filter Transaction List
        /// </summary>
        [DataMember]
        public List<CommonTransactionDataList> Transactions { get; set; }
        #endregion
    }

    /// <summary>
    /// This class has no DataContract attribute, so no member here is opted in with DataMember.
    /// Each instance groups one date with that day's total and transactions.
    /// </summary>
    public class CommonTransactionDataList
    {
        #region [ Properties ]
        /// <summary>
        /// The date and its total are strings, so no date or number format is enforced here. The
        /// text passes through exactly as it was set.
        /// </summary>
        public String Date { get; set; }
        public String DateTotalAmount { get; set; }
        /// <summary>
        /// May be null or empty. Nothing here ties DateTotalAmount to the sum of these
        /// transactions.
        /// </summary>
        public List<CommonTransactionData> DateTransactions { get; set; }
        #endregion
    }
    #endregion
}
