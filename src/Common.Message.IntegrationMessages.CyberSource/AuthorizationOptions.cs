/*
 * Defines serializable data-contract classes that describe a payment request: authorization and
 * capture options, card and tokenized-card data, buyer, merchant, device and point-of-sale
 * details, and order amounts, addresses and line items. The classes hold no logic and link to one
 * another only through typed properties. For example, PaymentInformation holds a Card or
 * TokenizedCard, and OrderInformation holds AmountDetails, BillTo, ShipTo and a list of LineItems,
 * so a caller builds one tree of objects and a data-contract serializer walks it. Almost every
 * member uses EmitDefaultValue = false, so null references, false booleans and zero integers are
 * left out of the output. ConsumerAuthenticationInformation is the only class whose members are
 * all written even when null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>
    /// Each member here is omitted when it holds its type's default: null for strings, arrays and
    /// objects, false for bool. A reader that finds a member missing leaves it at that same
    /// default, so an object set this way round-trips unchanged. No member sets Name or Order, so
    /// the property names, in their lowercase-first spelling, become the serialized names.
    /// </summary>
    [DataContract]
    public class AuthorizationOptions
    {
        [DataMember(EmitDefaultValue = false)]
        public string authType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string verbalAuthCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string verbalAuthTransactionId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string authIndicator { get; set; }

        /// <summary>
        /// A bool with EmitDefaultValue = false is written only when true. Setting
        /// partialAuthIndicator = false produces the same output as never setting it, so an
        /// explicit false cannot be sent. The same applies to balanceInquiry, ignoreAvsResult and
        /// ignoreCvResult.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool partialAuthIndicator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool balanceInquiry { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool ignoreAvsResult { get; set; }

        /// <summary>
        /// A null array is omitted, but an empty array is not the default and is still written as
        /// an empty collection. A caller that means "no flags" and wants nothing sent should leave
        /// this null rather than assign an empty array.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string[] declineAvsFlags { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool ignoreCvResult { get; set; }

        /// <summary>
        /// When initiator is null the whole nested Initiator block is omitted. When it is set, its
        /// own members follow the same default-omission rule, so an Initiator whose members are all
        /// defaults serializes as an empty object.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Initiator initiator { get; set; }
    }

    /// <summary>
    /// Nested under AuthorizationOptions.initiator. Its two bools are written only when true, and
    /// merchantInitiatedTransaction nests one level further.
    /// </summary>
    [DataContract]
    public class Initiator
    {
        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool credentialStoredOnFile { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool storedCredentialUsed { get; set; }

        /// <summary>
        /// Only written when non-null. The nested class carries a reason and a
        /// previousTransactionId as plain strings, with no format applied here.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MerchantInitiatedTransaction merchantInitiatedTransaction { get; set; }
    }

    [DataContract]
    public class MerchantInitiatedTransaction
    {
        [DataMember(EmitDefaultValue = false)]
        public string reason { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string previousTransactionId { get; set; }
    }

    /// <summary>
    /// Describes one capture within a possible series of captures. Both counters are ints that are
    /// omitted at zero. For example, captureSequenceNumber = 2 with totalCaptureCount = 3 writes
    /// both values, while an unset sequence number of 0 is dropped entirely.
    /// </summary>
    [DataContract]
    public class CaptureOptions
    {
        [DataMember(EmitDefaultValue = false)]
        public int captureSequenceNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int totalCaptureCount { get; set; }

        /// <summary>
        /// Kept as a string, so whatever date text the caller supplies is passed through unchanged.
        /// Nothing in this class parses or validates it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string dateToCapture { get; set; }
    }

    /// <summary>
    /// Both flags are written only when true, so an instance with both left false serializes as an
    /// empty object.
    /// </summary>
    [DataContract]
    public class RecurringOptions
    {
        [DataMember(EmitDefaultValue = false)]
        public bool loanPayment { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool firstRecurringPayment { get; set; }
    }

    /// <summary>
    /// Groups the alternative ways a payment source can be described. Each property that is
    /// non-null is written. The class itself does not choose between card, tokenizedCard and
    /// fluidData, so the caller decides which ones to populate.
    /// </summary>
    [DataContract]
    public class PaymentInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public Card card { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public TokenizedCard tokenizedCard { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public FluidData fluidData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Customer customer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string initiationChannel { get; set; }
    }

    /// <summary>
    /// Order-level container. Every child is an object or a list and is omitted while null, so only
    /// the parts the caller fills in appear in the output.
    /// </summary>
    [DataContract]
    public class OrderInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public AmountDetails amountDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public BillTo billTo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ShipTo shipTo { get; set; }

        /// <summary>
        /// A null list is omitted, but an empty List&lt;LineItems&gt; is still written as an empty
        /// collection, because only null is the default for a reference.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<LineItems> lineItems { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public InvoiceDetails invoiceDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ShippingDetails shippingDetails { get; set; }
    }

    /// <summary>
    /// dateOfBirth is a string, so its format is whatever the caller supplies.
    /// </summary>
    [DataContract]
    public class BuyerInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string merchantCustomerId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string dateOfBirth { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string vatRegistrationNumber { get; set; }

        /// <summary>
        /// Follows the same list rule as lineItems: null is omitted and an empty list is written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<PersonalIdentification> personalIdentifications { get; set; }
    }

    /// <summary>
    /// Three optional strings, each written only when non-null.
    /// </summary>
    [DataContract]
    public class RecipientInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string accountId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string lastName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string postalCode { get; set; }
    }

    /// <summary>
    /// Each string is written only when non-null, so any subset of these device fields can be sent.
    /// </summary>
    [DataContract]
    public class DeviceInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string hostName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ipAddress { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string userAgent { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string fingerprintSessionId { get; set; }
    }

    /// <summary>
    /// Mostly flat strings plus one nested merchantDescriptor object. Each member is omitted while
    /// null.
    /// </summary>
    [DataContract]
    public class MerchantInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string salesOrganizationId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string categoryCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string categoryCodeDomestic { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string vatRegistrationNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string cardAcceptorReferenceNumber { get; set; }

        /// <summary>
        /// Held as a string, so no time zone or format conversion happens here. The caller's text
        /// is serialized verbatim.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string transactionLocalDateTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public MerchantDescriptor merchantDescriptor { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string resellerId { get; set; }
    }

    /// <summary>
    /// subMerchant nests a further object that is omitted while null.
    /// </summary>
    [DataContract]
    public class AggregatorInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string aggregatorId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SubMerchant subMerchant { get; set; }
    }

    /// <summary>
    /// Unlike the other classes here, these members use plain [DataMember], so EmitDefaultValue
    /// keeps its default of true. Every property is written even when null, and an object with
    /// nothing set still serializes all of its member names with null values. Changing these
    /// attributes would change which keys appear in the output.
    /// </summary>
    [DataContract]
    public class ConsumerAuthenticationInformation
    {
        [DataMember]
        public string accessToken { get; set; }

        [DataMember]
        public string deviceDataCollectionUrl { get; set; }

        [DataMember]
        public string cavv { get; set; }

        [DataMember]
        public string cavvAlgorithm { get; set; }
        
        [DataMember]
        public string eciRaw { get; set; }

        [DataMember]
        public string paresStatus { get; set; }

        [DataMember]
        public string veresEnrolled { get; set; }

        [DataMember]
        public string xid { get; set; }

        [DataMember]
        public string ucafAuthenticationData { get; set; }

        [DataMember]
        public string ucafCollectionIndicator { get; set; }

        [DataMember]
        public string referenceId { get; set; }

        [DataMember]
        public string transactionMode { get; set; }

        [DataMember]
        public string acsUrl { get; set; }

        [DataMember]
        public string authenticationTransactionId { get; set; }

        [DataMember]
        public string token { get; set; }

        [DataMember]
        public string pareq { get; set; }

        [DataMember]
        public string signedPares { get; set; }

        [DataMember]
        public string indicator { get; set; }

        [DataMember]
        public string authenticationResult { get; set; }

        [DataMember]
        public string paSpecificationVersion { get; set; }

        [DataMember]
        public string eci { get; set; }

        [DataMember]
        public string specificationVersion { get; set; }
		
		[DataMember]
        public string signedParesStatusReason { get; set; }

        [DataMember]
        public string ecommerceIndicator { get; set; }

        [DataMember]
        public string proofXML { get; set; }

        [DataMember]
        public string directoryServerTransactionId { get; set; }
    }

    /// <summary>
    /// Mixes strings, ints and bools, and each is omitted at its default. For the int members
    /// catLevel, terminalCapability, pinEntryCapability and fallbackCondition, this means a value
    /// of 0 can never be sent.
    /// </summary>
    [DataContract]
    public class PointOfSaleInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string deviceId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string terminalSerialNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string terminalId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string laneNumber { get; set; }

        /// <summary>
        /// cardPresent is a string rather than a bool. A caller can therefore send an explicit
        /// false-like text value here, which the bool members of this class cannot carry.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string cardPresent { get; set; }

        /// <summary>
        /// Written only when non-zero. For example, catLevel = 2 appears in the output, while
        /// catLevel = 0 is indistinguishable from unset.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int catLevel { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string entryMode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int terminalCapability { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int pinEntryCapability { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string operatingEnvironment { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string amexCapnData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Emv emv { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string trackData { get; set; }

        /// <summary>
        /// fallback is written only when true, and fallbackCondition only when non-zero. The two
        /// are independent properties, and nothing here ties one to the other.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool fallback { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int fallbackCondition { get; set; }

        /// <summary>
        /// A string flag, so, as with cardPresent, any non-null value, including a false-like one,
        /// is written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string isDedicatedHardwareTerminal { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string pinBlockEncodingFormat { get; set; }

        /// <summary>
        /// Stored and serialized exactly as assigned. This class performs no encryption or encoding
        /// of the PIN block or key serial number.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string encryptedPin { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string encryptedKeySerialNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serviceCode { get; set; }
    }

    /// <summary>
    /// A single key/value pair. Both halves are strings and each is omitted while null.
    /// </summary>
    [DataContract]
    public class MerchantDefinedInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string key { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string value { get; set; }
    }

    /// <summary>
    /// Card data is held entirely in strings, so values are sent exactly as typed. For example,
    /// expirationMonth = "05" keeps its leading zero, which an int property would drop.
    /// </summary>
    [DataContract]
    public class Card
    {
        [DataMember(EmitDefaultValue = false)]
        public string number { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expirationMonth { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expirationYear { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string useAs { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string sourceAccountType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string securityCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string securityCodeIndicator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string accountEncoderId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string issueNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string startMonth { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string startYear { get; set; }
    }

    /// <summary>
    /// Shares number, expiration and type members with Card but adds token-specific fields such as
    /// cryptogram and requestorId. All are strings written only when non-null.
    /// </summary>
    [DataContract]
    public class TokenizedCard
    {
        [DataMember(EmitDefaultValue = false)]
        public string number { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expirationMonth { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string expirationYear { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string cryptogram { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string requestorId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string transactionType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string assuranceLevel { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string storageMethod { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string securityCode { get; set; }
    }

    /// <summary>
    /// Four strings carried through unchanged. The encoding member only records a label, and this
    /// class neither encodes nor decodes value.
    /// </summary>
    [DataContract]
    public class FluidData
    {
        [DataMember(EmitDefaultValue = false)]
        public string key { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string descriptor { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string value { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string encoding { get; set; }
    }

    /// <summary>
    /// Holds a single identifier and serializes as an empty object if customerId is null.
    /// </summary>
    [DataContract]
    public class Customer
    {
        [DataMember(EmitDefaultValue = false)]
        public string customerId { get; set; }
    }

    /// <summary>
    /// Every amount and rate is a string, so the caller controls formatting. "10.50" is written
    /// exactly as given, with no rounding or culture-dependent conversion. Amounts are never summed
    /// or checked against one another here.
    /// </summary>
    [DataContract]
    public class AmountDetails
    {
        [DataMember(EmitDefaultValue = false)]
        public string totalAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string currency { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string discountAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string dutyAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string nationalTaxIncluded { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxAppliedAfterDiscount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxAppliedLevel { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxTypeCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string freightAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string foreignAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string foreignCurrency { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string exchangeRate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string exchangeRateTimeStamp { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string surchargeAmount { get; set; }

        /// <summary>
        /// Both lists follow the rule that null is omitted and an empty list is written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<AmexAdditionalAmounts> amexAdditionalAmounts { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<TaxDetails> taxDetails { get; set; }
    }

    /// <summary>
    /// Billing address and contact fields, all strings and each omitted while null.
    /// </summary>
    [DataContract]
    public class BillTo
    {
        [DataMember(EmitDefaultValue = false)]
        public string firstName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string lastName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string company { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string address1 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string address2 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string locality { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string administrativeArea { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string postalCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string country { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string district { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string buildingNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string email { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string phoneNumber { get; set; }
    }

    /// <summary>
    /// Uses the same address fields as BillTo but has no company or email member.
    /// </summary>
    [DataContract]
    public class ShipTo
    {
        [DataMember(EmitDefaultValue = false)]
        public string firstName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string lastName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string address1 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string address2 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string locality { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string administrativeArea { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string postalCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string country { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string district { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string buildingNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string phoneNumber { get; set; }
    }

    /// <summary>
    /// Describes one line of an order. Money values are strings, while quantity is an int and the
    /// two flags are bools, each omitted at its default.
    /// </summary>
    [DataContract]
    public class LineItems
    {
        [DataMember(EmitDefaultValue = false)]
        public string productCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string productName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string productSku { get; set; }

        /// <summary>
        /// Written only when non-zero, so quantity = 3 appears in the output while quantity = 0 is
        /// dropped.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int quantity { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string unitPrice { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string unitOfMeasure { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string totalAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxRate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxAppliedAfterDiscount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxStatusIndicator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string taxTypeCode { get; set; }

        /// <summary>
        /// Written only when true. The same holds for discountApplied, so false is never sent for
        /// either.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool amountIncludesTax { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string typeOfSupply { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string commodityCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string discountAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool discountApplied { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string discountRate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string invoiceNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<TaxDetails> taxDetails { get; set; }
    }

    /// <summary>
    /// Invoice-level details. taxable is written only when true, merchandiseCode only when
    /// non-zero, and the addenda list only when non-null.
    /// </summary>
    [DataContract]
    public class InvoiceDetails
    {
        [DataMember(EmitDefaultValue = false)]
        public string purchaseOrderNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string purchaseOrderDate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string purchaseContactName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool taxable { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string vatInvoiceReferenceNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string commodityCode { get; set; }

        /// <summary>
        /// An int, unlike commodityCode, which is a string. A merchandiseCode of 0 is omitted, and
        /// any leading zeros a code might have are not kept.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int merchandiseCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<TransactionAdviceAddendum> transactionAdviceAddenda { get; set; }
    }

    /// <summary>
    /// Two optional strings, each written only when non-null.
    /// </summary>
    [DataContract]
    public class ShippingDetails
    {
        [DataMember(EmitDefaultValue = false)]
        public string shippingMethod { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string shipFromPostalCode { get; set; }
    }
}
