/*
 * Plain data-contract types with no behaviour of their own, which a serializer turns to and from
 * nested payloads. Parent types like ProcessorInformation, PaymentInformationRes,
 * OrderInformationRes and PointOfSaleInformationRes hold child objects, so a caller reaches a leaf
 * value by walking references that may each be null. InvalidRequestResponse is the one derived
 * type: it adds a details list to the four strings of
 * UnexpectedSystemErrorOrSystemTimeoutResponse. Every member is marked EmitDefaultValue = false,
 * so a serializer honoring these attributes omits null strings, false booleans and zero integers
 * when writing. No member sets Name or Order, so each wire key is the property name exactly as
 * written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>
    /// code and amount are both strings, so any numeric formatting of the amount is left to whoever
    /// fills it in; a null in either leaves that key out.
    /// </summary>
    [DataContract]
    public class AmexAdditionalAmounts
    {
        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string amount { get; set; }
    }

    /// <summary>
    /// Shares its first five string members with TaxDetails2, but applied is a bool here and there
    /// is no exemptionCode, so mapping one shape onto the other needs an explicit conversion.
    /// </summary>
    [DataContract]
    public class TaxDetails
    {
        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string amount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string rate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxId { get; set; }

        /// <summary>
        /// false is the bool default, so it is dropped on output; a reader that sees no applied key
        /// cannot tell false from unset, and reading such input leaves the property false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool applied { get; set; }
    }

    /// <summary>
    /// Holds one data string; when it is null the object is still written, but with no members.
    /// </summary>
    [DataContract]
    public class TransactionAdviceAddendum
    {
        [DataMember(EmitDefaultValue = false)]
        public string data { get; set; }
    }

    /// <summary>
    /// Every member is a string, so an unset one is null and is left out; an empty string is not
    /// the default and would still be written.
    /// </summary>
    [DataContract]
    public class PersonalIdentification
    {
        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string issuedBy { get; set; }
    }

    /// <summary>
    /// Has name, contact and address strings but, unlike SubMerchant, no administrativeArea,
    /// region, email or phoneNumber, so copying between the two must drop or supply those.
    /// </summary>
    [DataContract]
    public class MerchantDescriptor
    {
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string alternateName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string contact { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string address1 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string locality { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string country { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string postalCode { get; set; }
    }

    /// <summary>
    /// administrativeArea and region are separate members, each written only when non-null; setting
    /// one does not fill the other.
    /// </summary>
    [DataContract]
    public class SubMerchant
    {
        [DataMember(EmitDefaultValue = false)]
        public string cardAcceptorId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string address1 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string locality { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string administrativeArea { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string region { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string postalCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string country { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string email { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string phoneNumber { get; set; }
    }

    /// <summary>
    /// Mixes strings with two int members and one bool; any numeric or boolean member still at its
    /// type's default is omitted, which is the starting state the initializers give.
    /// </summary>
    [DataContract]
    public class Emv
    {
        [DataMember(EmitDefaultValue = false)]
        public string deviceId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string tags { get; set; }

        /// <summary>
        /// The explicit = 0 equals the int default, so a fresh Emv never writes
        /// cardholderVerificationMethod; it appears only once set to a non-zero value, which means
        /// a value of 0 cannot be sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int cardholderVerificationMethod { get; set; } = 0;

        [DataMember(EmitDefaultValue = false)]
        public string cardSequenceNumber { get; set; }

        /// <summary>
        /// Starts false, the bool default, so it is omitted; only true reaches the output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool fallback { get; set; } = false;

        /// <summary>
        /// Has no initializer but behaves like cardholderVerificationMethod: 0 is the default and
        /// is dropped.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int fallbackCondition { get; set; }
    }

    /// <summary>
    /// Inherits submitTimeUtc, status, reason and message from a base that is itself a data
    /// contract, so a payload with those four keys plus details fills all five; in data-contract
    /// ordering the base members come before details.
    /// </summary>
    [DataContract]
    public class InvalidRequestResponse : UnexpectedSystemErrorOrSystemTimeoutResponse
    {
        /// <summary>
        /// A null list is omitted, while an empty list is not null and is written as an empty
        /// collection.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<DetailsResponse> details { get; set; }
    }

    /// <summary>
    /// Same field and reason shape as ErrorInformationDetails, yet a separate type, so a list of
    /// one cannot be assigned where a list of the other is expected.
    /// </summary>
    [DataContract]
    public class DetailsResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string field { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reason { get; set; }
    }

    /// <summary>
    /// Can be used on its own when a payload has only these four strings; submitTimeUtc stays text,
    /// so no date parsing happens here.
    /// </summary>
    [DataContract]
    public class UnexpectedSystemErrorOrSystemTimeoutResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reason { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string message { get; set; }
    }

    /// <summary>
    /// Wraps a single nested object under the key response; if the payload lacks it, response stays
    /// null and must be checked before rmsg is read.
    /// </summary>
    [DataContract]
    public class UnauthorizedResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public UnauthorizedDetailResponse response { get; set; }
    }

    [DataContract]
    public class UnauthorizedDetailResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string rmsg { get; set; }
    }

    /// <summary>
    /// LinkData, Self, Refund and Void all have identical href and method strings, but none derives
    /// from another, so they cannot be handled as one type without mapping.
    /// </summary>
    [DataContract]
    public class LinkData
    {
        [DataMember(EmitDefaultValue = false)]
        public string href { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string method { get; set; }
    }

    /// <summary>
    /// Shares reason and message with UnexpectedSystemErrorOrSystemTimeoutResponse without deriving
    /// from it, and its details list holds ErrorInformationDetails rather than DetailsResponse.
    /// </summary>
    [DataContract]
    public class ErrorInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string reason { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string message { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<ErrorInformationDetails> details { get; set; }
    }

    [DataContract]
    public class ErrorInformationDetails
    {
        [DataMember(EmitDefaultValue = false)]
        public string field { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reason { get; set; }
    }

    [DataContract]
    public class ClientReferenceInformationRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }
    }

    /// <summary>
    /// Groups flat strings with seven nested objects; each nested member is null when absent from
    /// the input, so reading avs.code or customer.personalIdResult needs a null check on the parent
    /// first.
    /// </summary>
    [DataContract]
    public class ProcessorInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string approvalCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string transactionId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string responseCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string responseDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string responseCategoryCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string forwardedAcquirerCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string systemTraceAuditNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string paymentAccountReferenceNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string transactionIntegrityCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string amexVerbalAuthReferenceNumber { get; set; }

        /// <summary>
        /// The only int in this type; every other scalar is a string. A sales slip number of 0 is
        /// omitted on output, and a missing key also reads back as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int salesSlipNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string masterCardServiceCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string masterCardServiceReplyCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string masterCardAuthenticationType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Avs avs { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CardVerification cardVerification { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public MerchantAdvice merchantAdvice { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ElectronicVerificationResults electronicVerificationResults { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CustomerRes customer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ConsumerAuthenticationResponse consumerAuthenticationResponse { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public IssuerRes issuer { get; set; }
    }

    /// <summary>
    /// code and codeRaw pair a value with its raw form; MerchantAdvice and
    /// ConsumerAuthenticationResponse repeat this two-member shape, and CardVerification uses
    /// resultCode and resultCodeRaw.
    /// </summary>
    [DataContract]
    public class Avs
    {
        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string codeRaw { get; set; }
}

    [DataContract]
    public class CardVerification
    {
        [DataMember(EmitDefaultValue = false)]
        public string resultCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string resultCodeRaw { get; set; }
    }

    [DataContract]
    public class MerchantAdvice
    {
        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string codeRaw { get; set; }
    }

    /// <summary>
    /// Each of the five items (code, email, phoneNumber, postalCode, street) has a matching Raw
    /// string, and the two members of a pair are set and omitted independently.
    /// </summary>
    [DataContract]
    public class ElectronicVerificationResults
    {
        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string codeRaw { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string email { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string emailRaw { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string phoneNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string phoneNumberRaw { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string postalCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string postalCodeRaw { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string street { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string streetRaw { get; set; }
    }

    [DataContract]
    public class CustomerRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string personalIdResult { get; set; }
    }

    [DataContract]
    public class ConsumerAuthenticationResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string codeRaw { get; set; }
    }

    [DataContract]
    public class IssuerRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string country { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string discretionaryData { get; set; }
    }

    /// <summary>
    /// Three optional nested objects; any may be null after reading, and each is written only when
    /// set.
    /// </summary>
    [DataContract]
    public class PaymentInformationRes
    {
        [DataMember(EmitDefaultValue = false)]
        public CardRes card { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public TokenizedCardRes tokenizedCard { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public AccountFeaturesRes accountFeatures { get; set; }
    }

    /// <summary>
    /// Holds only suffix, while TokenizedCardRes carries both prefix and suffix.
    /// </summary>
    [DataContract]
    public class CardRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string suffix { get; set; }
    }

    /// <summary>
    /// expirationMonth and expirationYear are strings, so a value like "03" keeps its leading zero
    /// instead of being turned into a number.
    /// </summary>
    [DataContract]
    public class TokenizedCardRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string prefix { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string suffix { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string assuranceLevel { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expirationMonth { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expirationYear { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string requestorId { get; set; }
    }

    /// <summary>
    /// All seventeen members are strings, including balanceAmount and members like prepaid and
    /// regulated; nothing is converted on read, and null marks an absent value.
    /// </summary>
    [DataContract]
    public class AccountFeaturesRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string accountType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string accountStatus { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string balanceAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string balanceAmountType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string currency { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string balanceSign { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string affluenceIndicator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string category { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string commercial { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string group { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string healthCare { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string payroll { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string level3Eligible { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string pinlessDebit { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string signatureDebit { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string prepaid { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string regulated { get; set; }
    }

    [DataContract]
    public class OrderInformationRes
    {
        [DataMember(EmitDefaultValue = false)]
        public AmountDetailsRes amountDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public InvoiceDetailsRes invoiceDetails { get; set; }
    }

    /// <summary>
    /// totalAmount and authorizedAmount are separate strings, so comparing them requires parsing
    /// both; no numeric type is used here.
    /// </summary>
    [DataContract]
    public class AmountDetailsRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string totalAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string authorizedAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string currency { get; set; }
    }

    [DataContract]
    public class InvoiceDetailsRes
    {
        /// <summary>
        /// A false status is omitted when written, and a payload without the key reads back as
        /// false, so absence and false look the same.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool level3TransmissionStatus { get; set; }
    }

    /// <summary>
    /// emv uses EmvRes, which carries only tags, not the fuller Emv type with its device,
    /// verification and fallback members.
    /// </summary>
    [DataContract]
    public class PointOfSaleInformationRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string amexCapnData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public EmvRes emv { get; set; }
    }

    [DataContract]
    public class EmvRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string tags { get; set; }
    }

    [DataContract]
    public class Partner
    {
        [DataMember(EmitDefaultValue = false)]
        public string developerId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string solutionId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string thirdPartyCertificationNumber { get; set; }
    }

    /// <summary>
    /// Pairs a nested amountDetails object with a free-text reason string; each is omitted when
    /// null.
    /// </summary>
    [DataContract]
    public class ReversalInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public AmountDetails amountDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reason { get; set; }
    }

    /// <summary>
    /// Has a single member; when serviceFeeAmount is null the object is written with no members.
    /// </summary>
    [DataContract]
    public class AmountDetails2
    {
        [DataMember(EmitDefaultValue = false)]
        public string serviceFeeAmount { get; set; }       
    }

    /// <summary>
    /// quantity and unitPrice are strings, so no line total is computed here; "2" and "5.00" give
    /// 10.00 only after both are parsed and multiplied.
    /// </summary>
    [DataContract]
    public class LineItem
    {
        [DataMember(EmitDefaultValue = false)]
        public string quantity { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string unitPrice { get; set; }
    }

    /// <summary>
    /// The type lets reversedAmount and currency be set independently, and only the non-null ones
    /// are written.
    /// </summary>
    [DataContract]
    public class ReversalAmountDetails
    {
        [DataMember(EmitDefaultValue = false)]
        public string reversedAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string currency { get; set; }
    }

    /// <summary>
    /// A Self whose href and method are both null is still written as an object with no members;
    /// only a null reference to it is left out by the member that holds it.
    /// </summary>
    [DataContract]
    public class Self
    {
        [DataMember(EmitDefaultValue = false)]
        public string href{ get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string method { get; set; }
    }

    /// <summary>
    /// Unlike TaxDetails, applied is a string here, so a value such as "false" is non-null and is
    /// written, whereas a false in TaxDetails is omitted; exemptionCode exists only in this type.
    /// </summary>
    [DataContract]
    public class TaxDetails2
    {
        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string amount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string rate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string applied { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string exemptionCode { get; set; }
    }

    [DataContract]
    public class ServiceFeeDescriptor
    {
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string contact { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string state { get; set; }
    }

    /// <summary>
    /// Amounts, rates and percentages are all strings; additionalCosts, expenses, fees, insurance
    /// and taxes each have a Percentage sibling, but nothing keeps a pair consistent, so setting
    /// one does not derive the other.
    /// </summary>
    [DataContract]
    public class InstallmentInformation
    {
        /// <summary>
        /// Kept as text, so no date format is checked or converted when reading or writing.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string firstInstallmentDate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string invoiceData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string paymentType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string additionalCosts { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string additionalCostsPercentage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string amountFunded { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string amountRequestedPercentage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string annualFinancingCost { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string annualInterestRate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expenses { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expensesPercentage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string fees { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string feesPercentage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string insurance { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string insurancePercentage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string monthlyInterestRate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxes { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxesPercentage{ get; set; }
    }

    [DataContract]
    public class Refund
    {
        [DataMember(EmitDefaultValue = false)]
        public string href { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string method { get; set; }
    }

    /// <summary>
    /// The name Void is legal because only the lowercase void is a C# keyword; references to this
    /// type must keep the capital V.
    /// </summary>
    [DataContract]
    public class Void
    {
        [DataMember(EmitDefaultValue = false)]
        public string href { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string method { get; set; }
    }

    /// <summary>
    /// number and checkNumber are strings, so leading zeros in an account or check number are kept
    /// exactly as given.
    /// </summary>
    [DataContract]
    public class Account
    {
        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string number { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string encoderId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string checkNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string checkImageReferenceNumber { get; set; }
    }
}
