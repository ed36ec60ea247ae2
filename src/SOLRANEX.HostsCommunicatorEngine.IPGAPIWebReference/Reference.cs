namespace SOLRANEX.HostsCommunicatorEngine.IPGAPIWebReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ipg-online.com/ipgapi/schemas/v1")]
    public partial class BasketItem {
        
        private string idField;
        
        private string descriptionField;
        
        private decimal subTotalField;
        
        private decimal valueAddedTaxField;
        
        private bool valueAddedTaxFieldSpecified;
        
        private decimal localTaxField;
        
        private bool localTaxFieldSpecified;
        
        private decimal deliveryAmountField;
        
        private bool deliveryAmountFieldSpecified;
        
        private decimal chargeTotalField;
        
        private string currencyField;
        
        private int quantityField;
        
        private BasketItemOption[] optionField;
        
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public decimal SubTotal {
            get {
                return this.subTotalField;
            }
            set {
                this.subTotalField = value;
            }
        }
        
        public decimal ValueAddedTax {
            get {
                return this.valueAddedTaxField;
            }
            set {
                this.valueAddedTaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueAddedTaxSpecified {
            get {
                return this.valueAddedTaxFieldSpecified;
            }
            set {
                this.valueAddedTaxFieldSpecified = value;
            }
        }
        
        public decimal localTax {
            get {
                return this.localTaxField;
            }
            set {
                this.localTaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool localTaxSpecified {
            get {
                return this.localTaxFieldSpecified;
            }
            set {
                this.localTaxFieldSpecified = value;
            }
        }
        
        public decimal DeliveryAmount {
            get {
                return this.deliveryAmountField;
            }
            set {
                this.deliveryAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryAmountSpecified {
            get {
                return this.deliveryAmountFieldSpecified;
            }
            set {
                this.deliveryAmountFieldSpecified = value;
            }
        }
        
        public decimal ChargeTotal {
            get {
                return this.chargeTotalField;
            }
            set {
                this.chargeTotalField = value;
            }
        }
        
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        public int Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Option")]
        public BasketItemOption[] Option {
            get {
                return this.optionField;
            }
            set {
                this.optionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ipg-online.com/ipgapi/schemas/v1")]
    public partial class BasketItemOption {
        
        private string nameField;
        
        private string choiceField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Choice {
            get {
                return this.choiceField;
            }
            set {
                this.choiceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ipg-online.com/ipgapi/schemas/a1")]
    public partial class TransactionValues : Transaction
    {

        private IPGApiOrderResponse iPGApiOrderResponseField;

        private string receiptNumberField;

        private string responseCodeField;

        private string traceNumberField;

        private string transactionStateField;

        private string userIDField;

        private DE_DirectDebitTxType giroPayTxTypeField;

        private DE_DirectDebitData giroPayDataField;

        private string submissionComponentField;

        private string accountOwnerField;

        private string iBANField;

        private string bICField;

        private keyValuePair[] additionalRequestParametersField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://ipg-online.com/ipgapi/schemas/ipgapi")]
        public IPGApiOrderResponse IPGApiOrderResponse
        {
            get
            {
                return this.iPGApiOrderResponseField;
            }
            set
            {
                this.iPGApiOrderResponseField = value;
            }
        }

        public string ReceiptNumber
        {
            get
            {
                return this.receiptNumberField;
            }
            set
            {
                this.receiptNumberField = value;
            }
        }

        public string ResponseCode
        {
            get
            {
                return this.responseCodeField;
            }
            set
            {
                this.responseCodeField = value;
            }
        }

        public string TraceNumber
        {
            get
            {
                return this.traceNumberField;
            }
            set
            {
                this.traceNumberField = value;
            }
        }

        public string TransactionState
        {
            get
            {
                return this.transactionStateField;
            }
            set
            {
                this.transactionStateField = value;
            }
        }

        public string UserID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
            }
        }

        public DE_DirectDebitTxType GiroPayTxType
        {
            get
            {
                return this.giroPayTxTypeField;
            }
            set
            {
                this.giroPayTxTypeField = value;
            }
        }

        public DE_DirectDebitData GiroPayData
        {
            get
            {
                return this.giroPayDataField;
            }
            set
            {
                this.giroPayDataField = value;
            }
        }

        public string SubmissionComponent
        {
            get
            {
                return this.submissionComponentField;
            }
            set
            {
                this.submissionComponentField = value;
            }
        }

        public string AccountOwner
        {
            get
            {
                return this.accountOwnerField;
            }
            set
            {
                this.accountOwnerField = value;
            }
        }

        public string IBAN
        {
            get
            {
                return this.iBANField;
            }
            set
            {
                this.iBANField = value;
            }
        }

        public string BIC
        {
            get
            {
                return this.bICField;
            }
            set
            {
                this.bICField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Namespace = "http://ipg-online.com/ipgapi/schemas/v1")]
        [System.Xml.Serialization.XmlArrayItemAttribute("keyValuePair", IsNullable = false)]
        public keyValuePair[] AdditionalRequestParameters
        {
            get
            {
                return this.additionalRequestParametersField;
            }
            set
            {
                this.additionalRequestParametersField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ipg-online.com/ipgapi/schemas/ipgapi")]
    public partial class IPGApiOrderResponse {
        
        private string debugInformationField;
        
        private string approvalCodeField;
        
        private string aVSResponseField;
        
        private string brandField;
        
        private string countryField;
        
        private string commercialServiceProviderField;
        
        private string errorMessageField;
        
        private string orderIdField;
        
        private long ipgTransactionIdField;
        
        private bool ipgTransactionIdFieldSpecified;
        
        private string payerSecurityLevelField;
        
        private string paymentTypeField;
        
        private string processorApprovalCodeField;
        
        private string processorReceiptNumberField;
        
        private string processorCCVResponseField;
        
        private string processorReferenceNumberField;
        
        private string processorResponseCodeField;
        
        private string processorResponseMessageField;
        
        private string processorTraceNumberField;
        
        private decimal processorInstallmentFirstAmountField;
        
        private bool processorInstallmentFirstAmountFieldSpecified;
        
        private decimal processorInstallmentOtherAmountField;
        
        private bool processorInstallmentOtherAmountFieldSpecified;
        
        private decimal processorInstallmentIssuerFeeAmountField;
        
        private bool processorInstallmentIssuerFeeAmountFieldSpecified;
        
        private decimal processorInstallmentTaxesAmountField;
        
        private bool processorInstallmentTaxesAmountFieldSpecified;
        
        private decimal processorInstallmentInsuranceAmountField;
        
        private bool processorInstallmentInsuranceAmountFieldSpecified;
        
        private decimal processorInstallmentOtherExpensesAmountField;
        
        private bool processorInstallmentOtherExpensesAmountFieldSpecified;
        
        private decimal processorInstallmentTotalAmountField;
        
        private bool processorInstallmentTotalAmountFieldSpecified;
        
        private decimal processorInstallmentRatePerYearField;
        
        private bool processorInstallmentRatePerYearFieldSpecified;
        
        private decimal processorVoucherRemainingAmountField;
        
        private bool processorVoucherRemainingAmountFieldSpecified;
        
        private string processorVoucherTypeField;
        
        private string referencedTDateField;
        
        private string tDateField;
        
        private string tDateFormattedField;
        
        private string terminalIDField;
        
        private string transactionResultField;
        
        private string transactionTimeField;
        
        private EMVCardPresentResponse eMVCardPresentResponseField;
        
        private string mandateReferenceField;
        
        private string[] hostedDataField;
        
        private Secure3DResponse secure3DResponseField;
        
        public string DebugInformation {
            get {
                return this.debugInformationField;
            }
            set {
                this.debugInformationField = value;
            }
        }
        
        public string ApprovalCode {
            get {
                return this.approvalCodeField;
            }
            set {
                this.approvalCodeField = value;
            }
        }
        
        public string AVSResponse {
            get {
                return this.aVSResponseField;
            }
            set {
                this.aVSResponseField = value;
            }
        }
        
        public string Brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        public string CommercialServiceProvider {
            get {
                return this.commercialServiceProviderField;
            }
            set {
                this.commercialServiceProviderField = value;
            }
        }
        
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        public string OrderId {
            get {
                return this.orderIdField;
            }
            set {
                this.orderIdField = value;
            }
        }
        
        public long IpgTransactionId {
            get {
                return this.ipgTransactionIdField;
            }
            set {
                this.ipgTransactionIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IpgTransactionIdSpecified {
            get {
                return this.ipgTransactionIdFieldSpecified;
            }
            set {
                this.ipgTransactionIdFieldSpecified = value;
            }
        }
        
        public string PayerSecurityLevel {
            get {
                return this.payerSecurityLevelField;
            }
            set {
                this.payerSecurityLevelField = value;
            }
        }
        
        public string PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        public string ProcessorApprovalCode {
            get {
                return this.processorApprovalCodeField;
            }
            set {
                this.processorApprovalCodeField = value;
            }
        }
        
        public string ProcessorReceiptNumber {
            get {
                return this.processorReceiptNumberField;
            }
            set {
                this.processorReceiptNumberField = value;
            }
        }
        
        public string ProcessorCCVResponse {
            get {
                return this.processorCCVResponseField;
            }
            set {
                this.processorCCVResponseField = value;
            }
        }
        
        public string ProcessorReferenceNumber {
            get {
                return this.processorReferenceNumberField;
            }
            set {
                this.processorReferenceNumberField = value;
            }
        }
        
        public string ProcessorResponseCode {
            get {
                return this.processorResponseCodeField;
            }
            set {
                this.processorResponseCodeField = value;
            }
        }
        
        public string ProcessorResponseMessage {
            get {
                return this.processorResponseMessageField;
            }
            set {
                this.processorResponseMessageField = value;
            }
        }
        
        public string ProcessorTraceNumber {
            get {
                return this.processorTraceNumberField;
            }
            set {
                this.processorTraceNumberField = value;
            }
        }
        
        public decimal ProcessorInstallmentFirstAmount {
            get {
                return this.processorInstallmentFirstAmountField;
            }
            set {
                this.processorInstallmentFirstAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentFirstAmountSpecified {
            get {
                return this.processorInstallmentFirstAmountFieldSpecified;
            }
            set {
                this.processorInstallmentFirstAmountFieldSpecified = value;
            }
        }
        
        public decimal ProcessorInstallmentOtherAmount {
            get {
                return this.processorInstallmentOtherAmountField;
            }
            set {
                this.processorInstallmentOtherAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentOtherAmountSpecified {
            get {
                return this.processorInstallmentOtherAmountFieldSpecified;
            }
            set {
                this.processorInstallmentOtherAmountFieldSpecified = value;
            }
        }
        
        public decimal ProcessorInstallmentIssuerFeeAmount {
            get {
                return this.processorInstallmentIssuerFeeAmountField;
            }
            set {
                this.processorInstallmentIssuerFeeAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentIssuerFeeAmountSpecified {
            get {
                return this.processorInstallmentIssuerFeeAmountFieldSpecified;
            }
            set {
                this.processorInstallmentIssuerFeeAmountFieldSpecified = value;
            }
        }
        
        public decimal ProcessorInstallmentTaxesAmount {
            get {
                return this.processorInstallmentTaxesAmountField;
            }
            set {
                this.processorInstallmentTaxesAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentTaxesAmountSpecified {
            get {
                return this.processorInstallmentTaxesAmountFieldSpecified;
            }
            set {
                this.processorInstallmentTaxesAmountFieldSpecified = value;
            }
        }
        
        public decimal ProcessorInstallmentInsuranceAmount {
            get {
                return this.processorInstallmentInsuranceAmountField;
            }
            set {
                this.processorInstallmentInsuranceAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentInsuranceAmountSpecified {
            get {
                return this.processorInstallmentInsuranceAmountFieldSpecified;
            }
            set {
                this.processorInstallmentInsuranceAmountFieldSpecified = value;
            }
        }
        
        public decimal ProcessorInstallmentOtherExpensesAmount {
            get {
                return this.processorInstallmentOtherExpensesAmountField;
            }
            set {
                this.processorInstallmentOtherExpensesAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentOtherExpensesAmountSpecified {
            get {
                return this.processorInstallmentOtherExpensesAmountFieldSpecified;
            }
            set {
                this.processorInstallmentOtherExpensesAmountFieldSpecified = value;
            }
        }
        
        public decimal ProcessorInstallmentTotalAmount {
            get {
                return this.processorInstallmentTotalAmountField;
            }
            set {
                this.processorInstallmentTotalAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentTotalAmountSpecified {
            get {
                return this.processorInstallmentTotalAmountFieldSpecified;
            }
            set {
                this.processorInstallmentTotalAmountFieldSpecified = value;
            }
        }
        
        public decimal ProcessorInstallmentRatePerYear {
            get {
                return this.processorInstallmentRatePerYearField;
            }
            set {
                this.processorInstallmentRatePerYearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorInstallmentRatePerYearSpecified {
            get {
                return this.processorInstallmentRatePerYearFieldSpecified;
            }
            set {
                this.processorInstallmentRatePerYearFieldSpecified = value;
            }
        }
        
        public decimal ProcessorVoucherRemainingAmount {
            get {
                return this.processorVoucherRemainingAmountField;
            }
            set {
                this.processorVoucherRemainingAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessorVoucherRemainingAmountSpecified {
            get {
                return this.processorVoucherRemainingAmountFieldSpecified;
            }
            set {
                this.processorVoucherRemainingAmountFieldSpecified = value;
            }
        }
        
        public string ProcessorVoucherType {
            get {
                return this.processorVoucherTypeField;
            }
            set {
                this.processorVoucherTypeField = value;
            }
        }
        
        public string ReferencedTDate {
            get {
                return this.referencedTDateField;
            }
            set {
                this.referencedTDateField = value;
            }
        }
        
        public string TDate {
            get {
                return this.tDateField;
            }
            set {
                this.tDateField = value;
            }
        }
        
        public string TDateFormatted {
            get {
                return this.tDateFormattedField;
            }
            set {
                this.tDateFormattedField = value;
            }
        }
        
        public string TerminalID {
            get {
                return this.terminalIDField;
            }
            set {
                this.terminalIDField = value;
            }
        }
        
        public string TransactionResult {
            get {
                return this.transactionResultField;
            }
            set {
                this.transactionResultField = value;
            }
        }
        
        public string TransactionTime {
            get {
                return this.transactionTimeField;
            }
            set {
                this.transactionTimeField = value;
            }
        }
        
        public EMVCardPresentResponse EMVCardPresentResponse {
            get {
                return this.eMVCardPresentResponseField;
            }
            set {
                this.eMVCardPresentResponseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ipg-online.com/ipgapi/schemas/v1")]
        public string MandateReference {
            get {
                return this.mandateReferenceField;
            }
            set {
                this.mandateReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("HostedDataID", IsNullable=false)]
        public string[] HostedData {
            get {
                return this.hostedDataField;
            }
            set {
                this.hostedDataField = value;
            }
        }
        
        public Secure3DResponse Secure3DResponse {
            get {
                return this.secure3DResponseField;
            }
            set {
                this.secure3DResponseField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ipg-online.com/ipgapi/schemas/ipgapi")]
    public partial class EMVCardPresentResponse {
        
        private EMVResponseData eMVResponseDataField;
        
        private byte[] tLVDataField;
        
        public EMVResponseData EMVResponseData {
            get {
                return this.eMVResponseDataField;
            }
            set {
                this.eMVResponseDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ipg-online.com/ipgapi/schemas/v1", DataType="hexBinary")]
        public byte[] TLVData {
            get {
                return this.tLVDataField;
            }
            set {
                this.tLVDataField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ipg-online.com/ipgapi/schemas/ipgapi")]
    public partial class EMVResponseData {
        
        private byte[] authorizationIdentificationDF817EField;
        
        private byte[] authorizationParameterDF817DField;
        
        private byte[] issuerAuthenticationData91Field;
        
        private byte[] issuerScriptTemplate171Field;
        
        private byte[] issuerScriptTemplate272Field;
        
        private string issuerAuthorizationResponseCode8AField;
        
        private string messageControlFieldDF4FField;
        
        private int receiptNumberDF8161Field;
        
        private bool receiptNumberDF8161FieldSpecified;
        
        private byte[] specialDataBlockDF817FField;
        
        private int traceNumberDF8260Field;
        
        private bool traceNumberDF8260FieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("AuthorizationIdentification-DF817E", DataType="hexBinary")]
        public byte[] AuthorizationIdentificationDF817E {
            get {
                return this.authorizationIdentificationDF817EField;
            }
            set {
                this.authorizationIdentificationDF817EField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AuthorizationParameter-DF817D", DataType="hexBinary")]
        public byte[] AuthorizationParameterDF817D {
            get {
                return this.authorizationParameterDF817DField;
            }
            set {
                this.authorizationParameterDF817DField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IssuerAuthenticationData-91", DataType="hexBinary")]
        public byte[] IssuerAuthenticationData91 {
            get {
                return this.issuerAuthenticationData91Field;
            }
            set {
                this.issuerAuthenticationData91Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IssuerScriptTemplate1-71", DataType="hexBinary")]
        public byte[] IssuerScriptTemplate171 {
            get {
                return this.issuerScriptTemplate171Field;
            }
            set {
                this.issuerScriptTemplate171Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IssuerScriptTemplate2-72", DataType="hexBinary")]
        public byte[] IssuerScriptTemplate272 {
            get {
                return this.issuerScriptTemplate272Field;
            }
            set {
                this.issuerScriptTemplate272Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IssuerAuthorizationResponseCode-8A")]
        public string IssuerAuthorizationResponseCode8A {
            get {
                return this.issuerAuthorizationResponseCode8AField;
            }
            set {
                this.issuerAuthorizationResponseCode8AField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MessageControlField-DF4F")]
        public string MessageControlFieldDF4F {
            get {
                return this.messageControlFieldDF4FField;
            }
            set {
                this.messageControlFieldDF4FField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReceiptNumber-DF8161")]
        public int ReceiptNumberDF8161 {
            get {
                return this.receiptNumberDF8161Field;
            }
            set {
                this.receiptNumberDF8161Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReceiptNumberDF8161Specified {
            get {
                return this.receiptNumberDF8161FieldSpecified;
            }
            set {
                this.receiptNumberDF8161FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SpecialDataBlock-DF817F", DataType="hexBinary")]
        public byte[] SpecialDataBlockDF817F {
            get {
                return this.specialDataBlockDF817FField;
            }
            set {
                this.specialDataBlockDF817FField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TraceNumber-DF8260")]
        public int TraceNumberDF8260 {
            get {
                return this.traceNumberDF8260Field;
            }
            set {
                this.traceNumberDF8260Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TraceNumberDF8260Specified {
            get {
                return this.traceNumberDF8260FieldSpecified;
            }
            set {
                this.traceNumberDF8260FieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ipg-online.com/ipgapi/schemas/v1")]
    public partial class Secure3DResponse {
        
        private string responseCode3dSecureField;
        
        private Secure3DVerificationResponse itemField;
        
        public string ResponseCode3dSecure {
            get {
                return this.responseCode3dSecureField;
            }
            set {
                this.responseCode3dSecureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Secure3DVerificationResponse")]
        public Secure3DVerificationResponse Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ipg-online.com/ipgapi/schemas/v1")]
    public partial class Secure3DVerificationResponse {
        
        private VerificationRedirectResponse verificationRedirectResponseField;
        
        private IVRAuthData[] iVRVerificationResponseField;
        
        public VerificationRedirectResponse VerificationRedirectResponse {
            get {
                return this.verificationRedirectResponseField;
            }
            set {
                this.verificationRedirectResponseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public IVRAuthData[] IVRVerificationResponse {
            get {
                return this.iVRVerificationResponseField;
            }
            set {
                this.iVRVerificationResponseField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ipg-online.com/ipgapi/schemas/v1")]
    public partial class VerificationRedirectResponse {
        
        private string acsURLField;
        
        private string paReqField;
        
        private string termUrlField;
        
        private string mdField;
        
        public string AcsURL {
            get {
                return this.acsURLField;
            }
            set {
                this.acsURLField = value;
            }
        }
        
        public string PaReq {
            get {
                return this.paReqField;
            }
            set {
                this.paReqField = value;
            }
        }
        
        public string TermUrl {
            get {
                return this.termUrlField;
            }
            set {
                this.termUrlField = value;
            }
        }
        
        public string MD {
            get {
                return this.mdField;
            }
            set {
                this.mdField = value;
            }
        }
    }
}
