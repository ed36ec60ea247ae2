/*
 * Base class for adapters that translate internal transaction requests and responses to and from
 * an external host's messages. Callers get an adapter from CreateAdapter, set the per-transaction
 * properties and public fields, then call the conversion methods. Those fields include terminal,
 * merchant, StoreId, AdditionalData, TransactionTypeId and the host-specific type ids. The
 * conversion methods throw NotSupportedException unless a subclass overrides them. Shared helpers
 * build localized error text, turn an EmvResponse into a concatenated TLV string, total an amount
 * in piasters, and log exceptions. Exceptions are held in a list until a communication log id
 * exists.
 */
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using Common.Message.CubeMessages;
using Common.Message.Framework.core;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.MPGS;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.TLVParser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// internal message to/from external message adapter base class
    /// </summary>
    public abstract class MessagesAdapter
    {
        /// <summary>
        /// Holds exceptions raised while CommunicationLogId is zero or negative; LogException adds
        /// here only in that case.
        /// </summary>
        public List<Exception> ListExceptionLogs = new List<Exception>();

        /// <summary>
        /// A positive value makes LogException write straight to LogManager under this id.
        /// </summary>
        public long CommunicationLogId { get; set; }

        /// <summary>
        /// specialized adapters, that need to send a general note if certain conditions are met
        /// </summary>
        public bool IsAutoBatch { get; set; }

        public bool IsWebRequest { get; set; }
        public bool IsSetup3DS { get; set; }
        public bool IsCheck3DS { get; set; }
        public bool IsProcess3DS { get; set; }
        public bool IsTransactionSearch { get; set; }
        public bool IsTimeOutVoid { get; set; }
        public bool IsTimeOutReversal { get; set; }

        /// <summary>
        /// used for a terminal-specific ISO communication session
        /// </summary>
        public HostsCommunicator Host { get; set; }

        public Merchant TransactionMerchant { get; set; }
        public Terminal TransactionTerminal { get; set; }
        public FetchMerchantChannelRes MerchantChannel { get; set; }
        public string SamsungServiceId { get; set; }
        /// <summary>
        /// The ADCB adapter passes this as the key argument to its card encryption.
        /// </summary>
        public string StoreId { get; set; }
        public CUBELang RequestLanguage { get; set; }
        /// <summary>
        /// Untyped per-host data that a subclass casts to the type it expects, such as SharedReq in
        /// the ADCB adapter.
        /// </summary>
        public object AdditionalData { get; set; }
        public string ThirdPartyCertificationNumber { get; set; }

        // Factory Method
        public static MessagesAdapter CreateAdapter(MessageType msgType, MessageFormat msgFormat)
        {
            // ISOInternal and any unlisted type return null. Every HTTPInternal branch, including
            // its fallback, makes the same HTTPMessagesAdapter.CreateAdapter call, so HTTPInternal
            // and HTTPExternal yield the same adapter for a given format. DukptHTTPInternal
            // behaves the same way.
            switch (msgType)
            {
                case MessageType.ISOExternal:
                    return ISOMessagesAdapter.CreateAdapter(msgFormat);
                case MessageType.ISOInternal:
                    break;
                case MessageType.HTTPExternal:
                    return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                case MessageType.HTTPInternal:
                    if (msgFormat == MessageFormat.UPGHTTPPackagingScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.EPGHTTPPackagingScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.ADCBHTTPPackagingScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.ApplePayPackagingScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.BankNotificationManagementPackagingScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.BenefitMessageFormatScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.MOMOPayMessageFormatScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.YellowBird)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    else if (msgFormat == MessageFormat.MOMOPayNotificationMessageFormatScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                case MessageType.DukptHTTPInternal:
                    if (msgFormat == MessageFormat.FDSoapPackagingScheme)
                    {
                        return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                    }
                    return HTTPMessagesAdapter.CreateAdapter(msgFormat);
                // Clearing, initialization, settlement, auto-settlement and reconcile all go
                // through the ISO factory with the given format.
                case MessageType.Clearing:
                    return ISOMessagesAdapter.CreateAdapter(msgFormat);
                case MessageType.Initialize:
                    return ISOMessagesAdapter.CreateAdapter(msgFormat);
                case MessageType.Settlement:
                    return ISOMessagesAdapter.CreateAdapter(msgFormat);
                case MessageType.AutoSettlement:
                    return ISOMessagesAdapter.CreateAdapter(msgFormat);
                case MessageType.Reconcile:
                    return ISOMessagesAdapter.CreateAdapter(msgFormat);
                default:
                    break;
            }
            return null;
        }

        // convert from internal message to external message
        virtual public ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format) { throw new NotSupportedException(); }
        /// <summary>
        /// Every default conversion and check throws NotSupportedException, so an adapter answers
        /// only the operations it overrides.
        /// </summary>
        virtual public ExternalUPGRequestBase ConvertToExternalRequest(Common.Message.IntegrationMessages.UPG.UPGReq internalRequest, MessageFormat format) { throw new NotSupportedException(); }
        // Convert from external message to internal message

        virtual public void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse) { throw new NotSupportedException(); }
        virtual public void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, Common.Message.IntegrationMessages.UPG.UPGRes internalResponse) { throw new NotSupportedException(); }


        virtual public bool CheckTerminalWithMerchant(ExecuteTransactionReq request) { throw new NotSupportedException(); }
        virtual public SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId) { throw new NotSupportedException(); }
        virtual public ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request) { throw new NotSupportedException(); }
        /// <summary>
        /// Looks up the enum name in the ErrorMessages resources for the current thread's culture.
        /// A missing or blank entry returns the enum name itself, so a key with no resource comes
        /// back as its own text.
        /// </summary>
        protected String GetErrorMessage(ErrorMessagesEnum messageKey)
        {
            var errorMessageValue = ErrorMessages.ResourceManager.GetObject(messageKey.ToString(), System.Threading.Thread.CurrentThread.CurrentCulture);
            if (errorMessageValue != null && !string.IsNullOrWhiteSpace(errorMessageValue.ToString()))
            {
                return errorMessageValue.ToString();
            }
            return messageKey.ToString();
        }

        protected string GetEMVFromEMVRequest(EmvResponse emvResponse)
        {
            string emvRequestString = string.Empty;
            var emvData = new EMVInfoPlainWrapper();
            emvData.ExtractedTLVList = new List<TLVObject>();
            if (emvResponse != null)
            {
                // Properties are read by reflection, so the TLV order follows the order
                // GetProperties returns them in.
                var propInfoList = typeof(EmvResponse).GetProperties();

                foreach (var propItem in propInfoList)
                {
                    //get tag from json attribute
                    string tag = string.Empty;
                    string value = Convert.ToString(propItem.GetValue(emvResponse, null));
                    var attr = propItem.GetCustomAttributes(true);

                    // Only the first custom attribute is read, and it must be a
                    // JsonPropertyAttribute or the cast throws; its PropertyName becomes the TLV
                    // tag.
                    if (attr.Length > 0)
                    {
                        tag = ((JsonPropertyAttribute)attr[0]).PropertyName;
                        //special TLV handling 
                        if (!string.IsNullOrWhiteSpace(tag))
                        {
                            // Values for these two tags shorter than four characters are
                            // left-padded with zeros, e.g. "12" becomes "0012"; values of four or
                            // more characters are kept as they are.
                            if (tag == "5F2A" || tag == "9F1A")
                            {
                                if (!string.IsNullOrWhiteSpace(value) && value.Length < 4)
                                {
                                    value = value.PadLeft(4, '0');
                                }
                            }
                        }
                    }

                    // Properties with no attribute, a blank tag or an empty value are left out of
                    // the list.
                    if (!string.IsNullOrWhiteSpace(tag) && !string.IsNullOrWhiteSpace(value))
                    {
                        emvData.ExtractedTLVList.Add(new TLVObject(tag, value));
                    }
                }
            }

            // Each TLVObject's string form is appended in list order. A null EmvResponse, or one
            // with no usable values, returns an empty string.
            foreach (var tlvItem in emvData.ExtractedTLVList)
            {
                emvRequestString += tlvItem;
            }

            return emvRequestString;
        }


        /// <summary>
        /// Writes through LogManager once a positive CommunicationLogId exists; before that, it
        /// only buffers the exception in ListExceptionLogs.
        /// </summary>
        public void LogException(Exception ex)
        {
            if (CommunicationLogId > 0)
            {
                LogManager.LogException(ex, CommunicationLogId);
            }
            else
            {
                ListExceptionLogs.Add(ex);
            }
        }

        /// <summary>
        /// A blank AmountTrxn returns 0 and ignores fee and tip. Otherwise, a failed parse leaves
        /// the base at 0, while FeeAmount and TipAmount are each added only when they parse and are
        /// positive. Examples: "1000", "50" and "-5" give 1050; "abc", "50" and "20" give 70.
        /// </summary>
        protected long GetTotalAmountPiasters(ExecuteTransactionReq internalRequest)
        {
            long totalAmount = 0;
            if (!string.IsNullOrWhiteSpace(internalRequest.AmountTrxn))
            {
                long.TryParse(internalRequest.AmountTrxn, out totalAmount);

                long feeAmount;
                if (long.TryParse(internalRequest.FeeAmount, out feeAmount) && feeAmount > 0)
                {
                    totalAmount += feeAmount;
                }

                long tipAmount;
                if (long.TryParse(internalRequest.TipAmount, out tipAmount) && tipAmount > 0)
                {
                    totalAmount += tipAmount;
                }

            }
            return totalAmount;
        }

        /// <summary>
        /// Host-specific type selectors kept alongside TransactionTypeId. The entry-mode, EPG and
        /// Samsung ones are nullable, so unset means null, while CyberSourceTxnTypeId starts at its
        /// enum's zero value.
        /// </summary>
        public Nullable<EntryMode> TxnEntryMode;
        public CyberSourceConstants.TrasnactionType CyberSourceTxnTypeId;
        public Nullable<EPGConstants.TrasnactionType> EPGTxnTypeId;
        public Nullable<SamsungConstants.TrasnactionType> SamsungTxnTypeId;

        /// <summary>
        /// The ADCB adapter compares this against TransactionType values to choose its request. It
        /// must be set before ConvertToExternalRequest, since an unmatched value there returns
        /// null.
        /// </summary>
        public int TransactionTypeId;

    }
}
