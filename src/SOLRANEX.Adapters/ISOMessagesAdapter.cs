/*
 * Shared base for the ISO message adapters. It holds the FD key request, the merchant and terminal
 * acquirer IDs read from the inherited transaction merchant and terminal, and a factory that picks
 * the concrete adapter for a message format. Nearly every overridable member here throws
 * NotSupportedException, so a concrete adapter has to override each call its callers make.
 * FDMessagesAdapter overrides several of them and calls GetEncryptionKeysFromHost while encrypting
 * a PIN.
 */
namespace SOLRANEX.Adapters
{
    using Common.Constants;
    using Common.Exceptions;
    using Common.Message.CubeMessages;
    using Common.Message.IntegrationMessages;
    using Common.Message.IntegrationMessages.UPG;
    using Framework.Manager;
    using SOLRANEX.HostsCommunicatorEngine;
    using SOLRANEX.ISOEngine;
    using ISOFields = SOLRANEX.ISOEngine.ISOFields;
    using System;

    /// <summary>
    /// Adds ISO-specific operations to MessagesAdapter. The default implementations refuse with
    /// NotSupportedException until a format overrides them.
    /// </summary>
    public abstract class ISOMessagesAdapter : MessagesAdapter
    {
        /// <summary>
        /// Settlement and batch data uploads are unsupported unless a subclass overrides them.
        /// </summary>
        public virtual IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format) { throw new NotSupportedException(); }
        public virtual BatchResponseModel SendBatchData(BatchUploadModel batchModel) { throw new NotSupportedException(); }
        /// <summary>
        /// Read on each access from the inherited TransactionMerchant, so that merchant must be set
        /// before any message that uses field 42 is built.
        /// </summary>
        public string MerchantAcquirerID
        {
            get
            {
                return this.TransactionMerchant.AcquirerId;
            }
        }

        /// <summary>
        /// Read from the inherited TransactionTerminal; it fails in the same way if no terminal is
        /// set.
        /// </summary>
        public string TerminalAcquirerID
        {
            get
            {
                return this.TransactionTerminal.AcquirerTerminalId;
            }
        }

        /// <summary>
        /// Creates the adapter.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public static ISOMessagesAdapter CreateAdapter(MessageFormat format)
        {
            // Each call returns a new adapter instance for the given format.
            switch (format)
            {
                //Call FD Integration
                case MessageFormat.FD:
                        return new FDMessagesAdapter();
                //Call ZALSAVIK Integration
                case MessageFormat.ZALSAVIK:
                    return new ZALSAVIKMessagesAdapter();
                //Call ZENLADEX Integration
                case MessageFormat.ZENLADEX:
                    return new ZENLADEXMessagesAdapter();

                //Call eFinance Integration
                case MessageFormat.EFINANCE:
                    return new EFinanceMessagesAdapter();

                case MessageFormat.SELRELIA:
                    return new SelreliaMessagesAdapter();
                //Call BankMed Integration
                case MessageFormat.BM:
                    return new BMMessagesAdapter();
                //Call M-VISA Integration
                case MessageFormat.MVISA:
                    return new MVISAMessagesAdapter();
                case MessageFormat.NPS:
                    return new NPSMessagesAdapter();
                case MessageFormat.MADA:
                    return new MadaMessagesAdapter();
                case MessageFormat.EBS:
                    return new EBSMessagesAdapter();

                case MessageFormat.NPG:
                    return new NPGMessagesAdapter();
                case MessageFormat.AFS:
                    return new AFSMessagesAdapter();
            }

            // Formats without a case return null, so callers must check the result before use.
            return null;
        }

        public string GetEncryptionKeysFromHost(ExecuteTransactionReq transaction)
        {
            // 2048 is 0x800, the same value ConvertToExternalRequest gets from the hexadecimal
            // type ID "0800".
            IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.FD, 2048, false);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Field3, "990000", false);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Field24, transaction.AcquiringInstID, false);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Field41, transaction.CardAcceptorTerminalID, false);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Field42, MerchantAcquirerID, false);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Field63, "0004380300189100BITEL000V02086", false);
            // The key request goes through the same inherited Host that carries the transaction.
            HostsCommunicator communicator = Host;

            IsoMessage response = null;
            // Only binary hosts receive the request. For a host type other than binary or ASCII,
            // response stays null.
            if (communicator.MessageType == Common.Constants.MessageType.Binary)
            {
                Common.Message.IntegrationMessages.IsoMessageReq isoMessageReq = new Common.Message.IntegrationMessages.IsoMessageReq();
                isoMessageReq.ISO = isoMessage.ToString();
                isoMessageReq.MessageBuffer = isoMessage.GetBytes();
                response = (IsoMessage)communicator.SendMessage(isoMessageReq);
            }
            else if (communicator.MessageType == Common.Constants.MessageType.ASCII)
            {
                response = MessageFactory.Instance.ParseMessage(System.Text.Encoding.ASCII.GetBytes("POSV10081020180100008000129900001656140807091000181740326AC9B3F055443E291C62BBAB8FD489100300004380300189100BITEL000V02086"), MessageFormat.FD, false);
            }

            // The keys come from field 60 of the response, and that text is what EncryptPIN
            // decrypts with the transaction's PIN key.
            return response.GetObjectValue(60).ToString();
        }

        /// <summary>
        /// Both request conversions refuse here. A format adapter must override the one its flow
        /// uses, as FDMessagesAdapter does for ExecuteTransactionReq.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            throw new NotSupportedException();
        }

        public override ExternalUPGRequestBase ConvertToExternalRequest(UPGReq internalRequest, MessageFormat format)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Converts from external response.
        /// </summary>
        /// <param name="externalResponse">The external response.</param>
        /// <param name="internalResponse">The internal response.</param>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            throw new NotSupportedException();
        }
                
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            throw new NotSupportedException();
        }

        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            throw new NotSupportedException();
        }

        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Batch sending has no default; FDMessagesAdapter overrides it to send B60 records one at
        /// a time.
        /// </summary>
        public virtual IsoMessage SendBatch(ExecuteTransactionReq transaction, MessageFormat format) { throw new NotSupportedException(); } 
    }
}
