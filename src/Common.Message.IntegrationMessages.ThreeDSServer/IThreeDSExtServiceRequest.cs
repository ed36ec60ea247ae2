/*
 * Contracts for a 3-D Secure transaction record: CreateThreeDSTxnReq and UpdateThreeDSTxnReq carry
 * transaction and authentication fields, GetThreeDSTxnReq names a record by merchant and GUID
 * string, and GetThreeDSTxnRes returns it as ThreeDSTrxn. Requests inherit SecureHash and
 * responses inherit Success, Message and ErrorTicket. Under DataContractSerializer, members
 * without an Order are written base class first and then alphabetically, so moving properties in
 * source leaves the wire order unchanged, while renaming one changes its element name.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.ThreeDSServer
{
    /// <summary>
    /// Besides the record fields it carries MerchantID and DateTimeLocalTrxn, which ThreeDSTrxn
    /// does not return.
    /// </summary>
    [DataContract]
    public class CreateThreeDSTxnReq: ThreeDSServerIntegrationRequestBase
    {
        [DataMember]
        public string MerchantID { get; set; }

        /// <summary>
        /// Local transaction time travels as a string; nothing here parses or checks its format.
        /// </summary>
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        /// <summary>
        /// TxnId and TxnGuid are non-nullable, so each is written even when never assigned; an
        /// unset TxnId goes out as 0.
        /// </summary>
        [DataMember]
        public long TxnId { get; set; }

        [DataMember]
        public Guid TxnGuid { get; set; }

        [DataMember]
        public string ThreeDSVerType { get; set; }

        [DataMember]
        public string ThreeDSVerToken { get; set; }

        [DataMember]
        public string ThreeDSXID { get; set; }

        [DataMember]
        public string ThreeDSECI { get; set; }
        [DataMember]
        public string ThreeDSEnrolled { get; set; }
        [DataMember]
        public string ThreeDSStatus { get; set; }
        /// <summary>
        /// Nullable int, so an unset status (null) stays distinct from a status of 0.
        /// </summary>
        [DataMember]
        public int? TxnStatus { get; set; }

        [DataMember]
        public string PaymentServerURL { get; set; }
        [DataMember]
        public string AccessCode { get; set; }
        [DataMember]
        public string CardType { get; set; }
        [DataMember]
        public string Command { get; set; }
        [DataMember]
        public string Gateway { get; set; }

        [DataMember]
        public string MerchTxnRef { get; set; }
        [DataMember]
        public string MerchantAccount { get; set; }
        [DataMember]
        public string OrderInfo { get; set; }
        [DataMember]
        public string ReturnURL { get; set; }
        [DataMember]
        public string Version { get; set; }
        /// <summary>
        /// A member separate from the inherited SecureHash, so this request carries both;
        /// ThreeDSTrxn names its counterpart SecureHash.
        /// </summary>
        [DataMember]
        public string SecureHashTxn { get; set; }
        [DataMember]
        public string SecureHashType { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string GatewayType { get; set; }
        [DataMember]
        public string ThreeDSId { get; set; }
        [DataMember]
        public string CardToken { get; set; }
        [DataMember]
        public string ResponseURL { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Nullable long holding whole numbers only, so a value such as 12.50 cannot be placed here
        /// without conversion; null leaves it unset.
        /// </summary>
        [DataMember]
        public long? Amount { get; set; }
        [DataMember]
        public string OriginalRequest { get; set; }
        [DataMember]
        public string Lang { get; set; }
        /// <summary>
        /// A plain bool, so it reads false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool Is3ds2 { get; set; }
    }
    /// <summary>
    /// Returns only TxnId beyond the inherited status fields.
    /// </summary>
    [DataContract]
    public class CreateThreeDSTxnRes: ThreeDSServerIntegrationResponseBase
    {
        [DataMember]
        public long TxnId { get; set; }
    }
    /// <summary>
    /// Names the record by ThreeDSTxnGuid as a string, whereas the create and update requests and
    /// ThreeDSTrxn use a Guid-typed TxnGuid.
    /// </summary>
    [DataContract]
    public class GetThreeDSTxnReq: ThreeDSServerIntegrationRequestBase
    {
        [DataMember]
        public string MerchantID { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember]
        public string ThreeDSTxnGuid { get; set; }
        /// <summary>
        /// Plain bool, so it is false unless the caller sets it.
        /// </summary>
        [DataMember]
        public bool ClearOriginal { get; set; }
    }
    [DataContract]
    public class GetThreeDSTxnRes: ThreeDSServerIntegrationResponseBase
    {
        /// <summary>
        /// A reference that deserializes as null when the member is absent, so read Success before
        /// dereferencing it.
        /// </summary>
        [DataMember]
        public ThreeDSTrxn ThreeDSTrxn { get; set; }
    }
    /// <summary>
    /// Record shape returned by GetThreeDSTxnRes: it repeats the create request's fields except
    /// MerchantID, DateTimeLocalTrxn and SecureHashTxn, and adds CreateDate, UpdateDate, a
    /// SecureHash member, the CAVV and UCAF authentication fields and Wallet3DS.
    /// </summary>
    [DataContract]
    public class ThreeDSTrxn
    {
        [DataMember]
        public long TxnId { get; set; }

        [DataMember]
        public Guid TxnGuid { get; set; }

        [DataMember]
        public string ThreeDSVerType { get; set; }

        [DataMember]
        public string ThreeDSVerToken { get; set; }

        [DataMember]
        public string ThreeDSXID { get; set; }

        [DataMember]
        public string ThreeDSECI { get; set; }
        [DataMember]
        public string ThreeDSEnrolled { get; set; }
        [DataMember]
        public string ThreeDSStatus { get; set; }
        [DataMember]
        public int? TxnStatus { get; set; }
        /// <summary>
        /// Both timestamps are nullable DateTime values, unlike the string DateTimeLocalTrxn on
        /// requests.
        /// </summary>
        [DataMember]
        public DateTime? CreateDate { get; set; }
        [DataMember]
        public DateTime? UpdateDate { get; set; }

        [DataMember]
        public string PaymentServerURL { get; set; }
        [DataMember]
        public string AccessCode { get; set; }
        [DataMember]
        public string CardType { get; set; }
        [DataMember]
        public string Command { get; set; }
        [DataMember]
        public string Gateway { get; set; }

        [DataMember]
        public string MerchTxnRef { get; set; }
        [DataMember]
        public string MerchantAccount { get; set; }
        [DataMember]
        public string OrderInfo { get; set; }
        [DataMember]
        public string ReturnURL { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string SecureHash { get; set; }
        [DataMember]
        public string SecureHashType { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string GatewayType { get; set; }
        [DataMember]
        public string ThreeDSId { get; set; }
        [DataMember]
        public string CardToken { get; set; }
        [DataMember]
        public string ResponseURL { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public long? Amount { get; set; }
        [DataMember]
        public string OriginalRequest { get; set; }
        /// <summary>
        /// These lower-case property names become element names exactly as written, since no
        /// DataMember Name is set.
        /// </summary>
        [DataMember]
        public string ucafAuthenticationData { get; set; }
        [DataMember]
        public string ThreeDScavv { get; set; }
        [DataMember]
        public string indicator { get; set; }
        [DataMember]
        public string cavvAlgorithm { get; set; }
        [DataMember]
        public string specificationVersion { get; set; }
        [DataMember]
        public string ucafCollectionIndicator { get; set; }
        [DataMember]
        public string directoryServerTransactionId { get; set; }

        [DataMember]
        public string Wallet3DS {get; set;}

        [DataMember]
        public string Lang { get; set; }
        [DataMember]
        public bool Is3ds2 { get; set; }
    }
    /// <summary>
    /// Carries only identifiers, the 3-D Secure result fields, status, ThreeDSId, OriginalRequest,
    /// PaymentServerURL and Command; card, merchant-account and amount fields are not part of it.
    /// </summary>
    [DataContract]
    public class UpdateThreeDSTxnReq:ThreeDSServerIntegrationRequestBase
    {
        [DataMember]
        public string MerchantID { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember]
        public long TxnId { get; set; }

        [DataMember]
        public Guid TxnGuid { get; set; }

        [DataMember]
        public string ThreeDSVerType { get; set; }

        [DataMember]
        public string ThreeDSVerToken { get; set; }

        [DataMember]
        public string ThreeDSXID { get; set; }

        [DataMember]
        public string ThreeDSECI { get; set; }
        [DataMember]
        public string ThreeDSEnrolled { get; set; }
        [DataMember]
        public string ThreeDSStatus { get; set; }
        [DataMember]
        public int? TxnStatus { get; set; }
        [DataMember]
        public string ThreeDSId { get; set; }
        [DataMember]
        public string OriginalRequest { get; set; }

        [DataMember]
        public string PaymentServerURL { get; set; }
        [DataMember]
        public string Command { get; set; }
    }
    /// <summary>
    /// Adds nothing to the inherited Success, Message and ErrorTicket.
    /// </summary>
    [DataContract]
    public class UpdateThreeDSTxnRes : ThreeDSServerIntegrationResponseBase { }
}
